/*
 * A splitting solution for table bodies that adds nothing to BlockSplittingSolution.
 */
namespace ibex4.layout
{
    internal class TableBodySplittingSolution : BlockSplittingSolution
    {
        public TableBodySplittingSolution(ibex4.logical.ObjectWithAttributes splitee) : base(splitee)
        {
        }
    }
}
