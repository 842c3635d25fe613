/*
 * Splitting solution for block containers that keeps the block behaviour unchanged.
 */
using ibex4.logical;

namespace ibex4.layout
{

    internal class BlockContainerSplittingSolution : BlockSplittingSolution
    {
        public BlockContainerSplittingSolution(ObjectWithAttributes splitee) : base(splitee)
        {
        }
    }
}
