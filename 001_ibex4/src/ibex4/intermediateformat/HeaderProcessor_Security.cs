/*
 * Pairs the element name security with header type security through SimpleHeaderProcessor.
 */
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_Security :
            SimpleHeaderProcessor
    {
        public HeaderProcessor_Security()
            : base("security", header_type.security)
        {
        }
    }
}
