/*
 * Adapts an FOTableBody to the layout's generic splitting helper, with its rows as the child
 * elements. Size, indexing, first and removal all forward to the body, and each new head part is a
 * fresh FOTableBody that accepts only FOTableRow children. After a split, postSplitProcessing
 * repairs the head part: it finds rowspans that end in or pass through the final row, splits those
 * cells, recomputes row heights and the body's block-progression dimension, and resets rowspans at
 * the table's end.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.borderresolvers;

namespace ibex4.formattingobjects.tables
{
    internal class SolutionHelperAdaptor_FOTableBody : ibex4.layout.SolutionHelperAdaptor
    {
        FOTableBody m_body;
        public SolutionHelperAdaptor_FOTableBody(FOTableBody block) : base(block)
        {
            m_body = block;
        }
        public override bool getHeadersAreFixed()
        {
            FOTable parent = m_body.getContainingTable();
            // Headers count as fixed only when the containing table is an FOTableWithFixedHeaders;
            // a body with no table defers to the base class.
            if (null != parent) return parent is FOTableWithFixedHeaders;
            else return base.getHeadersAreFixed();
        }
        public override bool empty()
        {
            return 0 == m_body.size();
        }
        public override int getChildElementsSize()
        {
            return m_body.size();
        }
        public override ObjectWithAttributes getChildElementAt(int index)
        {
            return m_body.getAt(index);
        }
        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOTableBody(rc);
        }
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            // A head that is not a body, or a child that is not a row, is ignored without error.
            if (!(head is FOTableBody) || !(child is FOTableRow)) return;
            FOTableBody fotb = (FOTableBody)head;
            fotb.addRow((FOTableRow)child);
        }
        public override ObjectWithAttributes first()
        {
            // Returns null for a missing or empty body instead of asking for its first row.
            if (null == m_body || m_body.empty()) return null;
            return m_body.getFirstRow();
        }
        public override void postSplitProcessing(RenderingContext rc, AreaStack stack, ibex4.regions.FORegion region, BlockLevelNode heado, bool didSplitLastRow, int current_column_number)
        {
            if (!(heado is FOTableBody)) return;
            FOTableBody head = (FOTableBody)heado;
            if (null == head || 0 == head.size()) return;
            ExtendedList<object> all_cells_ending_in_final_row = new ExtendedList<object>();
            ExtendedMap<FOTableCell, int> cells_offset_downto_pending_rowspans_which_pass_through_final_row = new collections.ExtendedMap<FOTableCell, int>();
            // One call fills both collections: cells ending in the final row, and the offsets of
            // rowspanning cells that pass through it.
            head.findDanglingRowspans2(cells_offset_downto_pending_rowspans_which_pass_through_final_row, all_cells_ending_in_final_row);
            // The dimension is recomputed once before any cell splitting and again after it.
            head.recalculateOwnBlockProgressionDimension(rc);
            if (didSplitLastRow)
            {
                // Cells ending in the final row are split only when that row itself was split.
                m_body.splitRowspanCellsEndingInLastRow(rc, stack, region, head, all_cells_ending_in_final_row, current_column_number);
            }
            // The head is checked again here, so the height and pass-through steps never run on an
            // empty head.
            if (null == head || 0 == head.size()) return;
            // fix background heights to be good heights
            head.postSplitCalcRowHeightThenExpandCellsToRowHeight(rc);
            // Cells spanning past the final row are split only if any were found.
            if (null != cells_offset_downto_pending_rowspans_which_pass_through_final_row && !cells_offset_downto_pending_rowspans_which_pass_through_final_row.empty()) m_body.splitCellsPassingThroughLastRow(rc, stack, region, cells_offset_downto_pending_rowspans_which_pass_through_final_row, head, didSplitLastRow, current_column_number);
            head.recalculateOwnBlockProgressionDimension(rc);
            head.resetRowspansAtEndOfTable();
        }
        public override layout.Solution getClassSpecificSolution()
        {
            return new layout.TableBodySplittingSolution(m_body);
        }
        public override ObjectWithAttributes remove_first()
        {
            return m_body.remove_first();
        }
        public override int getPendingRowspanForCellsWhichHaveKeepTogether(RenderingContext rc, ObjectWithAttributes arow, int mps)
        {
            // A child that is not a row reports no pending rowspan.
            if (!(arow is FOTableRow)) return 0;
            FOTableRow atr = (FOTableRow)arow;
            return atr.getPendingRowspanForCellsWhichHaveKeepTogether(rc, mps);
        }
        public override bool shouldTryAndSplitRow(RenderingContext rc, int acceptedBlocks, int blocksWithKeepWithNext, int availableExcludingHeader, GetAreaContext context)
        {
            return m_body.shouldTryAndSplitRow(rc, acceptedBlocks, blocksWithKeepWithNext, availableExcludingHeader, context);
        }
    }
}
