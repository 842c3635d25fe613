/*
 * Adapts a table cell to the generic block splitter. Split heads are new cells, block-level
 * children are appended to a head in order, and a TableCellSplittingSolution is built for the
 * wrapped cell.
 */
namespace ibex4.formattingobjects.tables
{
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;

    internal class SolutionHelperAdaptor_FOTableCell : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        FOTableCell m_cell;
        public SolutionHelperAdaptor_FOTableCell(FOTableCell cell)
            : base(cell)
        {
            m_cell = cell;
        }

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOTableCell(rc);
        }

        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            // A non-cell head or a non-block child is ignored without error.
            if (!(head is FOTableCell) || !(child is BlockLevelNode))
            {
                return;
            }
            FOTableCell ar = (FOTableCell)head;
            ar.push_back((BlockLevelNode)child);
        }

        public override Solution getClassSpecificSolution()
        {
            return new TableCellSplittingSolution(m_cell);
        }
    }
}
