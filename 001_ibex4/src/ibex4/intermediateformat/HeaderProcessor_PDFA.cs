/*
 * Pairs the element name pdfa with header type pdfa through SimpleHeaderProcessor.
 */
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_PDFA :
            SimpleHeaderProcessor
    {

        public HeaderProcessor_PDFA()
            : base("pdfa", header_type.pdfa)
        {
        }

    }
}
