/*
 * Represents one table cell during layout. It records where the cell sits in the table grid: its
 * starting column, the columns and rows it spans, its first and last row numbers, and whether it
 * is first or last in its row. Column and row spans are read lazily from the cell's properties.
 * After the base height calculation, the cell adds any row-span and row-size expansion. Vertical
 * layout and splitting are delegated to SolutionHelper through a cell-specific adaptor. Links to
 * neighbouring cells need initialiseCellsBelow to run first, or later setCellBelow and
 * setCellOnRight calls are ignored.
 */
using System;

using ibex4.collections;
using ibex4.config;
using ibex4.constants;
using ibex4.destinations;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.creators;

namespace ibex4.formattingobjects.tables
{
    class FOTableCell : BlockWithBlockLevelChildren, ICloneable ,AReferenceArea, IPDFWritable
    {
        /// <summary>
        /// Sentinel for a row span that has not been read yet. It is never assigned, so it holds
        /// the int default 0.
        /// </summary>
        static int ROWSPAN_UNDEFINED;
        private const short P_NUMBER_COLUMNS_SPANNED = Ids.NUMBER_COLUMNS_SPANNED, P_NUMBER_ROWS_SPANNED = Ids.NUMBER_ROWS_SPANNED;
        private int m_rowspan= ROWSPAN_UNDEFINED;

        /// <summary>
        /// One slot per spanned column, indexed by offset from the cell's first column; it is sized
        /// by initialiseCellsBelow.
        /// </summary>
        FOTableCell[]                    m_cells_below;
        ExtendedList<FOTableCell> m_cells_on_right; // First on right is a copy of this cell.

        public bool top_border_rendered_already;
        public int  left_border_rendered_already_across_n_rows;
        private int m_row_number_of_last_row, m_row_number_of_first_row;
        private int m_colspan;
        private int m_columnNumberCellStartsIn;
        private bool m_is_first_cell_in_row, m_is_last_cell_in_row, m_cell_ended_row;
        /// <summary>
        /// Extra block-progression length added in recalcOwnBPDAfterLockCheck so a row-spanning
        /// cell fills its rows; it may be negative.
        /// </summary>
        private int m_expansion_for_rowspan;
        
        public FOTableCell( RenderingContext rc)
            : base(rc)
        {
        }

        public override  Object Clone()
        {
            FOTableCell v = (FOTableCell) base.Clone();
            return v;
        }

        /// <summary>
        /// Copies the grid position, spans and row flags from another cell, including its row-span
        /// expansion. A null source leaves every field unchanged.
        /// </summary>
        public void setFlagsColspanEtcFrom(FOTableCell other)
        {
            if (other==null)
            {
                return; // May clone a normal table-cell.
            }
            m_is_first_cell_in_row = other.m_is_first_cell_in_row;
            m_is_last_cell_in_row = other.m_is_last_cell_in_row;
            m_cell_ended_row = other.m_cell_ended_row;
            m_colspan = other.m_colspan;
            m_rowspan = other.m_rowspan;
            m_columnNumberCellStartsIn = other.m_columnNumberCellStartsIn;
            m_expansion_for_rowspan = other.m_expansion_for_rowspan;
        }

        public bool getIsLastCellInRow()
        {
            return m_is_last_cell_in_row;
        }

        public bool getIsFirstCellInRow()
        {
            return m_is_first_cell_in_row;
        }

        public bool getEndedRow()
        {
            return m_cell_ended_row;
        }

        public void setIsFirstCellInRow(bool value)
        {
            m_is_first_cell_in_row = value;
        }

        public void setIsLastCellInRow(bool value)
        {
            m_is_last_cell_in_row = value;
        }

        public void setCellEndedRow(bool value)
        {
            m_cell_ended_row = value;
        }

        /// <summary>
        /// A value of 0 means not yet read, so the property is fetched on the first call and
        /// clamped to at least 1. For example, a specified 0 or -2 gives 1 and a specified 3 gives
        /// 3. The cached value never returns to 0, so the property is read only once.
        /// </summary>
        public int getColspan()
        {
            if (m_colspan == 0) // Null.
            {
                m_colspan = (short) get(P_NUMBER_COLUMNS_SPANNED).getShort(this);
                m_colspan = Math.Max(1,m_colspan);
            }
            return m_colspan;
       }

        /// <summary>
        /// Expansion is cleared before and after copying from a source cell, because
        /// setFlagsColspanEtcFrom also copies the source's expansion. A cell initialised from
        /// another cell therefore starts with no row-span expansion of its own.
        /// </summary>
        public override void initialiseHead(ObjectWithAttributes source)
        {
            base.initialiseHead(source);
            setExpansionForRowSpan(0);
            if (source is FOTableCell)
            {
                FOTableCell other = (FOTableCell) source;
                setFlagsColspanEtcFrom(other);
                setExpansionForRowSpan(0);

                setBordersToCloneOf(other);

            }
        }
        /// <summary>
        /// Same lazy pattern as getColspan. setRowspan can preset a non-zero value, which then wins
        /// over the property.
        /// </summary>
        public int getRowspan()
        {
            if (m_rowspan == ROWSPAN_UNDEFINED)
            {
                m_rowspan = (short) get(P_NUMBER_ROWS_SPANNED).getShort(this);
                m_rowspan = Math.Max(1,m_rowspan);
            }
            return m_rowspan;
        }


        public int getColumnNumberLowestZeroBased()
        {
            return m_columnNumberCellStartsIn;
        }
        public void setColumnNumberZeroBased(int colno)
        {
            m_columnNumberCellStartsIn = colno;
        }



        /// <summary>
        /// The base class computes the dimensions from the children first. Both the allocation and
        /// content dimensions then get the row-span expansion and the row-size expansion, so the
        /// content area grows or shrinks with the allocation. For example, base content 100 with
        /// expansion -10 and row-size expansion 25 gives 115.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            ObjectWithAttributes parent_efo = getParent();
            
            base.recalcOwnBPDAfterLockCheck(rc);
            // Expansion for row span could well be negative.
            allocation_block_progression_dimension += m_expansion_for_rowspan;
            content_block_progression_dimension += m_expansion_for_rowspan;
            // This expands the cell, if the children are smaller than the rest of the table-row
            allocation_block_progression_dimension += _expansion_to_row_size;
            content_block_progression_dimension += _expansion_to_row_size;
            setBlockProgressionDimensionIfSpecified(false);
        }


        public override String getDescriptionForErrorMessages()
        {
            return "table-cell";
        }
        /// <summary>
        /// Inclusive last column. For example, a cell starting in column 2 with colspan 3 ends in
        /// column 4.
        /// </summary>
        public int getColumnNumberHighestZeroBased()
        {
            return m_columnNumberCellStartsIn + getColspan()-1;
        }


        public void setExpansionForRowSpan(int exp)
        {
            m_expansion_for_rowspan = exp;
        }

        public int getExpansionForRowspan()
        {
            return  m_expansion_for_rowspan;
        }

        // IPDFWritable
        public override IPDFWriter getWriter()
        {
            return PDFFOTableCellWriter.getInstance();
        }

        public void clearExpansionToRowSize()
        {
            _expansion_to_row_size = 0;
        }

        public void setRowspan(int value)
        {
            // This is used to create cells at beginning of new pages.
            m_rowspan = value;
        }

        /// <summary>
        /// A new adaptor and helper are created on each call, so no layout state is carried between
        /// calls.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableCell(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<Object> regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableCell(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);
        }

        /// <summary>
        /// Only the first child is returned, or null when the cell has no children.
        /// </summary>
        public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            if (m_children == null)
            {
                return null;
            }
            return m_children.first();
        }



        public void setRowNumberOfLastRow(int value)
        {
            m_row_number_of_last_row = value;
        }

        public int getRowNumberOfLastRow()
        {
            return m_row_number_of_last_row;
        }

        public void setRowNumberOfFirstRow(int value)
        {
            m_row_number_of_first_row = value;
        }

        public int getRowNumberOfFirstRow()
        {
            return m_row_number_of_first_row;
        }

        /// <summary>
        /// Borders are built one spanned column at a time; every call receives the full column
        /// range plus the current column. For example, start column 1 with colspan 2 calls
        /// createBorders with i = 1 and then i = 2.
        /// </summary>
        public override void getBordersOnly(RenderingContext rc, AreaStack stack, SegmentListWrapper seg_list_holder)
        {
            if (! getHasAnyBorders() ) { return ; }

            BorderCreator b_creator = BorderCreatorFactory.create( rc, this, seg_list_holder);
            int low_c = getColumnNumberLowestZeroBased(); 
            int hi_c = getColumnNumberHighestZeroBased();
            for (int i = low_c; i <= hi_c; ++i) {
                b_creator.createBorders(rc, stack, this, low_c, hi_c, i);
            }
        }

        public override void getBackgroundOnly (RenderingContext rc, TransformationStack tstack, SegmentListWrapper segment_list_holder, ExtendedList<Object> background_image_list)
        {
            BackgroundCreator b_creator = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
            // Unlike borders, the background range is given as offsets from 0 to colspan-1 rather
            // than as absolute column numbers.
            int hi_c = getColspan()-1;
            b_creator.createBackground(rc, tstack, this, 0, hi_c);
        }

        protected override bool getApplyTableHeightAlgorithms()
        {
            return true;
        }
        public override bool getHeightPropertyAppliesToThisElement()
        {
            return true;
        }



        /// <summary>
        /// Must run after the column span is known. It replaces any earlier links with an empty
        /// array and an empty list.
        /// </summary>
        public void initialiseCellsBelow()
        {
            int colSpan = getColspan();
            m_cells_below = new FOTableCell[colSpan];
            m_cells_on_right = new ExtendedList<FOTableCell>();
        }

        public void setCellBelow(int column_offset, FOTableCell cell)
        {
            // Offsets outside the spanned columns, or calls made before initialiseCellsBelow, are
            // silently ignored.
            if (column_offset < 0 || m_cells_below == null || m_cells_below.Length <= column_offset) return;
            m_cells_below[column_offset] = cell;
        }

        /// <summary>
        /// Ignored before initialiseCellsBelow. Otherwise cells are appended in call order, and
        /// duplicates are kept.
        /// </summary>
        public void setCellOnRight(FOTableCell cell)
        {
            if (m_cells_on_right==null)
            {
                return;
            }
            m_cells_on_right.push_back(cell);
        }

        public FOTableCell getCellBelowFromOffset(int column_offset)
        {
            // Returns null for an offset outside the array, before initialisation, or for a slot
            // that was never set.
            if (column_offset < 0 || m_cells_below == null || m_cells_below.Length <= column_offset)
            {
                return null;
            }
            return m_cells_below[column_offset];
        }

        /// <summary>
        /// Returns null until initialiseCellsBelow has run.
        /// </summary>
        public ExtendedList<FOTableCell> getCellsRight()
        {
            return m_cells_on_right;
        }


    }
}
