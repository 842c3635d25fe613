/*
 * Pairs the element name pdfx with header type pdfx through SimpleHeaderProcessor.
 */
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_PDFX :
            SimpleHeaderProcessor
    {

        public HeaderProcessor_PDFX()
            : base("pdfx", header_type.pdfx)
        {
        }

    }
}
