/*
 * Adapts a table row to the split helper, with the row's cells as its children. The layout is
 * reported as not vertical, so cells are treated as side-by-side pieces. Cells move into a split
 * head by column position, not by order of arrival. The row gets a row splitting solution, and
 * each cell child gets a cell splitting solution.
 */
namespace ibex4.formattingobjects.tables
{
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.utils;


    internal class SolutionHelperAdaptor_FOTableRow : SolutionHelperAdaptor
    {
        private FOTableRow m_row;

        public SolutionHelperAdaptor_FOTableRow(FOTableRow block)
            : base(block)
        {
            m_row = block;
        }

        public override bool empty()
        {
            return (m_row.getCellCount() == 0);
        }
        public override int getChildElementsSize()
        {
            return m_row.getCellCount();
        }
        public override ObjectWithAttributes getChildElementAt(int index)
        {
            return m_row.getAt(index);
        }
        /// <summary>
        /// Only the first slot holding the same reference is replaced; if existing is absent, the
        /// row is left as it was.
        /// </summary>
        public override void replace(ObjectWithAttributes existing, ObjectWithAttributes newie)
        {
            for (int i = 0; i < m_row.getCellCount(); i++)
            {
                if (m_row.getAt(i) == existing)
                {
                    m_row.setAt(i, newie);
                    break;
                }
            }
        }
        public override bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context)
        {
            return m_row.getAllElementsCanBeSplit(rc, context);
        }


        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOTableRow(rc);
        }

        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOTableRow) || !(child is FOTableCell))
            {
                return;
            }
            FOTableRow ar = (FOTableRow)head;
            // Cells are inserted by column number, so a head row keeps column order even if cells
            // arrive out of order; non-cell children are dropped.
            ar.insertInColumnNumberPosition((FOTableCell)child, true);
        }

        public override ibex4.layout.Solution getClassSpecificSolution()
        {
            return new TableRowSplittingSolution((FOTableRow)getBlock());
        }

        /// <summary>
        /// Returning false marks the children as laid out across the row rather than stacked.
        /// </summary>
        public override bool getLayoutIsVertical()
        {
            return false;
        }

        /// <summary>
        /// Only cells get a child solution; any other child returns null.
        /// </summary>
        public override Solution getClassSpecificSolutionForChild(BlockLevelNode child)
        {
            if (child is FOTableCell)
            {
                return new TableCellSplittingSolution(child);
            }
            return null;
        }
    }
}
