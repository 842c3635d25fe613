/*
 * Vertical-children splitting solution, used as the solution type for blocks.
 */
using ibex4.logical;

namespace ibex4.layout
{

    internal class BlockSplittingSolution : VerticalChildrenSolution
    {
        public BlockSplittingSolution(ObjectWithAttributes splitee) : base(splitee)
        {
        }
    }
}
