/*
 * A cell splitting solution that adds nothing to the block-children splitting it inherits.
 */
namespace ibex4.layout
{
    using ibex4.logical;

    internal class TableCellSplittingSolution : BlockWithBlockChildrenSplittingSolution
    {
        public TableCellSplittingSolution(ObjectWithAttributes splitee)
            : base(splitee)
        {
        }
    }
}
