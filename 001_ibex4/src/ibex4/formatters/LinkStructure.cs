/*
 * Groups a block with its normal-flow and span reference areas plus two keep flags.
 */
using ibex4.formattingobjects;
using ibex4.regions;

namespace ibex4.formatters
{
    internal class LinkStructure
    {
        public BlockLevelNode block;
        public NormalFlowReferenceArea nra;
        public SpanReferenceArea sra;
        public bool keep_with_prev;
        public bool keep_with_next;
    }
}
