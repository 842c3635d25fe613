/*
 * A row splitting solution that uses the horizontal-children behaviour it inherits without
 * changes.
 */
namespace ibex4.layout
{
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.utils;

    internal class TableRowSplittingSolution : HorizontalChildrenSolution
    {
        public TableRowSplittingSolution(ObjectWithAttributes splitee)
            : base(splitee)
        {
        }
    }
}
