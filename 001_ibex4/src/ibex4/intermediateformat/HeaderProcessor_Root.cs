/*
 * Pairs the element name root with header type root via SimpleHeaderProcessor.
 */
namespace ibex4.intermediateformat
{
    class HeaderProcessor_Root : SimpleHeaderProcessor
    {
        public HeaderProcessor_Root()
            : base("root", header_type.root)
        {
        }
    }
}
