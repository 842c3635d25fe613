/*
 * Pairs the element name properties with header type properties through SimpleHeaderProcessor.
 */
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_Properties :
            SimpleHeaderProcessor
    {

        public HeaderProcessor_Properties()
            : base("properties", header_type.properties)
        {
        }

    }
}
