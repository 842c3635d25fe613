using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.intermediateformat;
using ibex4.layout;
using ibex4.logical;
using ibex4.reading.ps;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.borderresolvers;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;
using ibex4.xml;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ibex4.formattingobjects.tables
{
    /********************************************************************************
     *                    fo:table-body
     ********************************************************************************/
    /// <summary>
    /// http://www.w3.org/TR/xsl/#fo_table-body
    /// </summary>
    internal class FOTableBody : BlockLevelNode, AnObjectWithBorders, ICloneable, SupportsPartialSolutions, IPDFWritable, IVisitable
    {
        public bool is_first_body;
        public bool is_last_body;


        private ExtendedList<FOTableRow> m_rows = new ExtendedList<FOTableRow>();
        private PendingRowspanList m_pending_rowspans;

        public FOTableBody(RenderingContext rc) : base(rc) { }

        // ***************************Accessors********************************
        public ExtendedList<FOTableRow> getRows()
        {
            return m_rows;
        }
        // ***************************END Accessors****************************

        // ***************************Clone********************************
        public override object Clone()
        {
            // The cloned rows are re-parented to the clone, so they do not point back at this
            // body.
            FOTableBody cloned = (FOTableBody)base.Clone();
            if (m_pending_rowspans != null)
            {
                // The pending rowspans are cloned so later counting on the clone does not change
                // this body's list.
                cloned.m_pending_rowspans = (PendingRowspanList)m_pending_rowspans.Clone();
            }
            if (m_rows != null)
            {
                cloned.m_rows = (ExtendedList<FOTableRow>)m_rows.Clone();
                FormattingHelper.setParentOfAllChildrenInCollection(cloned, cloned.m_rows);
            }
            else
            {
                cloned.m_rows = new ExtendedList<FOTableRow>();
            }
            return cloned;
        }
        // ***************************END Clone********************************

        private bool getCanStopBecauseOffPage(RenderingContext rc, FORegion region, AreaStack stack,
            FOTable table, FOTableRow row, int minFormattingDepth, int row_cumulative_degrees_from_region, int body_cumulative_offset_from_regionV)
        {
            // keep reading all rows when logging overflow
            if (rc.Settings.LogOverflow) { return false; }
            // can't return now if off the page because a rotated object must be
            // placed wholly on the page even if it overflows the page - it will be
            // rotated within the region
            if (row_cumulative_degrees_from_region != 0) { return false; }
            // also can't return now if off page if the region can self-extend
            if (region is LimitedRegion) { return false; }
            // row_cumulative_offset_from_region is not
            // included, because if you go off the bottom
            // of the page you want to get all the columns to the next page

            int cumulative_offset = body_cumulative_offset_from_regionV + row.allocation_offset_top_edge;

            if (region == null) { return false; }
            if (table is FOTableWithVariableHeaders)
            {
                // allow one more row in FOTableWithVariableHeaders. this is used to setup headers
                // and footers which are added on the next cycle, without triggering a break.
                // this improves performance.
                int mult = rc.Settings.VariableTableReadAheadMultiplier;
                // Variable-header tables stop once the row's top edge passes the region height
                // times the read-ahead multiplier. Example: a 1000-unit region with multiplier 2
                // stops past 2000.
                if (cumulative_offset
                    >
                    region.allocation_block_progression_dimension * mult)
                { return true; }
            }
            else
            {
                // allow five more rows to speed up reading
                // instead of leaving Break to catch the processing
                // this helps in small tables, when the cell iterator
                // overshoots its allocation, making it appear that the
                // table has ended when in fact there is a break in the XML.
                int excess_rows = 5;
                // This stops once the bottom of the row passes five region heights. Example: with
                // a region height of 1000, a row spanning 4900 to 5100 stops reading.
                if (cumulative_offset
                    + row.allocation_block_progression_dimension
                    >
                    region.allocation_block_progression_dimension * excess_rows)
                { return true; }
            }

            return false;
        }

        // ***************************Add Row********************************
        public void addRow(FOTableRow row)
        {
            if (row != null)
            {
                m_rows.push_back(row);
                row.setParent(this);
            }
        }

        /// <summary>
        /// new_row receives the pending list as it stands before this call decrements it. Existing
        /// entries are counted down before the spanning cells of the last row are added, so newly
        /// added entries are not decremented in the same call. Example: rowspan 3 is stored as 2
        /// pending, then becomes 1 on the next call, and is removed on the call after that.
        /// </summary>
        public void updateRowspansAfterReadingAllCellsInRow(FOTableRow new_row)
        {
            if (m_pending_rowspans != null)
            {
                new_row.setPendingRowspansAtCreationTime(m_pending_rowspans);
            }
            if (m_rows.size() > 0)
            {
                FOTableRow last_row = m_rows.last();

                if (!PendingRowspanList.empty(m_pending_rowspans))
                {
                    // The index only advances when nothing is removed, because remove_at shifts
                    // the next entry into position i.
                    for (int i = 0; i < m_pending_rowspans.Count; )
                    {
                        PendingRowspan prs = m_pending_rowspans[i];
                        prs.rows_pending--;
                        if (prs.rows_pending <= 0)
                        {
                            m_pending_rowspans.remove_at(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
                foreach (FOTableCell cell in last_row)
                {
                    int rows = cell.getRowspan();
                    if (rows > 1)
                    {
                        PendingRowspan obj = new PendingRowspan();
                        obj.cell = cell;
                        obj.rows_pending = rows - 1;
                        if (m_pending_rowspans == null)
                        {
                            m_pending_rowspans = new PendingRowspanList();
                        }
                        m_pending_rowspans.push_back(obj);
                    }

                }
            }
        }
        public PendingRowspanList getRowspans()
        {
            return m_pending_rowspans;
        }

        public void addFirst(FOTableRow row)
        {
            if (row != null)
            {
                m_rows.push_front(row);
                row.setParent(this);
            }
        }
        // ***************************END Add Row********************************

        /// <summary>
        /// this method must be called for split ones only after the final solution has been chosen
        /// because expanding the cell contents means that the column measure size changes, and this
        /// value is used to get the number of words per line. The calculation is path dependant
        /// </summary>
        /// <param name="rc"></param>
        public void postSplitCalcRowHeightThenExpandCellsToRowHeight(RenderingContext rc)
        {
            // recalculate the rows now that they are certain to be on
            // the final page. This is because we don't know which page they will end up on until
            // the final solution is chosen.
            foreach (FOTableRow r in this)
            {
                r.recalculateOwnBlockProgressionDimension(rc);
            }

        }


        /// <summary>
        /// 
        /// </summary>
        public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased)
        {
            bool retval = true;

            FORegion first_region_in_chain = stack.getRegion();

            // for knowing which cells to grow due to spanning
            ExtendedMap<FOTableCell, int> dangling_and_positioned_rowspan_cells = new ExtendedMap<FOTableCell, int>();

            int minFormattingDepth = rc.getMinFormattingDepth();

            if (!empty()) // if no cells, don't create a row
            {
                FOTable table = getContainingTable();


                int row_cumulative_degrees_from_region = getCumulativeRotationDegreesFromRegion();
                int body_cumulative_offset_from_regionV = getCumulativeOffsetFromRegionV(stack);

                bool should_render_headers_and_footers = !(this is FOTableHeaderOrFooter);

                // border-conflicts
                bool first_body = false;
                bool last_body = false;
                bool is_collapse = false;
                CollapsedBorderResolver cbr = null;
                // the defailt header is NOT applied to collapse - the last rendered header should be
                FOTableHeader internal_header = null;
                FOTableFooter internal_footer = null;

                // Header and footer bodies skip this, so their rows get neither border clearing
                // nor collapsing here.
                if (should_render_headers_and_footers)
                {

                    // used to render the correct header and footer for this body
                    // instead of waiting for body changed
                    first_body = table.getIsFirstBody(this);
                    last_body = table.getIsLastBody(this);

                    is_collapse = SeparationHelper.getIsCollapse(table);
                    if (is_collapse)
                    {
                        bool rtl = table.getRTL();
                        if (rtl)
                        {
                            cbr = new CollapsedBorderResolverRTL(rc, table.getParent(), table, this);
                        }
                        else
                        {
                            cbr = new CollapsedBorderResolverLTR(rc, table.getParent(), table, this);
                        }
                        if (first_body)
                        {
                            internal_header = table.getHeaderForBorderCollapse();
                        }
                        if (last_body)
                        {
                            internal_footer = table.getFooterForBorderCollapse();
                        }
                    }
                }

                int ir = 0;
                // Every row gets its cells assigned to columns before any border is collapsed. The
                // resolver receives the whole row list and an index, not a single row.
                foreach (FOTableRow row in this)
                {
                    row.assignCellsToColumns(table);
                }

                foreach (FOTableRow row in this)
                {
                    row.calcTraits();

                    // This compares against this body's row count, so it is true for the last row
                    // of the body.
                    bool is_last_row_in_table = (ir + 1) == size();
                    row.setIsLastRowInTable(is_last_row_in_table);

                    // ***********Collapse borders on this row!**************
                    if (should_render_headers_and_footers)
                    {
                        // In the separate model the row's borders are cleared instead of
                        // collapsed.
                        if (!is_collapse)
                        {
                            row.clearBorders();
                        }
                        else
                        {
                            FOTableHeader for_this_iteration = null;
                            // The header is passed only for the first row of the first body. The
                            // footer is passed on every row, and is non-null only in the last
                            // body.
                            if (ir == 0)
                            {
                                for_this_iteration = internal_header;
                            }
                            if (cbr != null)
                            {
                                cbr.collapse(m_rows, ir, for_this_iteration, internal_footer,
                                    first_body, last_body
                                    );
                            }
                        }
                    }

                    // Each row is positioned at the running offset, which is advanced after that
                    // row is placed and resized. The next row then starts below it.
                    LayoutManager.PositionChildBlock(rc, stack, row, cumulative_block_progression_dimension, current_column_number_zerobased);
                    Spacing spawn = spacing.spawnChild(row);
                    int child_limit = row.getBlockProgressionDimensionLimit();
                    bool child_discard = row.getDiscardOverflow(rc);
                    row.positionChildBlocks(rc, stack, child_limit, child_discard, spawn, current_column_number_zerobased);

                    // for keep position within
                    row.formatted = true;
                    spacing.absorbSpaceAfterFromLastChild(rc, spawn, row);

                    // add in the rows to the dangling table
                    // this is used to resize the cells which run over other pages
                    reduceCountOnExistingDanglingCells(dangling_and_positioned_rowspan_cells);
                    addNewDanglingCells(dangling_and_positioned_rowspan_cells, row);



                    // remove the ones from the dangling table
                    ExtendedList<object> cells_which_need_resizing = getDanglingCellsFinishingInThisRow(dangling_and_positioned_rowspan_cells
                        , is_last_row_in_table);
                    if (cells_which_need_resizing != null
                        && !cells_which_need_resizing.empty())
                    {
                        row.resizeCellsFinishingInThisRow(rc, stack, spawn, current_column_number_zerobased, this, ir, cells_which_need_resizing);
                    }


                    // The offset is added before the off-page check, so the check sees the bottom
                    // of the row just placed.
                    cumulative_block_progression_dimension +=
                        row.allocation_block_progression_dimension;

                    // positions headers and footers
                    if (!(this is FOTableHeaderOrFooter))
                    {
                        if (getCanStopBecauseOffPage(rc, first_region_in_chain, stack, table, row, minFormattingDepth, row_cumulative_degrees_from_region, body_cumulative_offset_from_regionV))
                        {
                            // A false return means rows were left unlaid. The own height is still
                            // recalculated below from the rows already formatted.
                            retval = false;
                            break;
                        }
                    }
                    // now check the headerandfooter variable trackers
                    if (table is FOTableWithVariableHeaders
                        // don't worry if this body is a header or a footer
                        && !((this is FOTableHeader) || (this is FOTableFooter)))
                    {
                        FOTableWithVariableHeaders table_v = (FOTableWithVariableHeaders)table;

                        // if we have moved up (skipping from 4500 to 1000) then the new row may need a new header or footer applied to it
                        FOTableHeader new_header = reloadHeaderFromXMLToGetNewMarkers(rc, stack, table_v, row);
                        if (new_header != null)
                        {
                            // int.MaxValue is passed as the height limit, so the header or footer
                            // is never cut off by a limit here.
                            formatPrevailingHeaderOrFooter(rc, stack,
                                cumulative_block_progression_dimension, int.MaxValue, false,
                                table_v, new_header, current_column_number_zerobased);
                        }
                        FOTableFooter new_footer = reloadFooterFromXMLToGetNewMarkers(rc, stack, table_v, row);
                        if (new_footer != null)
                        {
                            formatPrevailingHeaderOrFooter(rc, stack,
                                cumulative_block_progression_dimension, int.MaxValue, false,
                                table_v, new_footer, current_column_number_zerobased);
                        }
                    }

                    ir++;
                    // end add all rows
                } // end do rows
            }
            recalculateOwnBlockProgressionDimension(rc);
            return retval;
        }

        private FOTableHeader reloadHeaderFromXMLToGetNewMarkers(RenderingContext rc, AreaStack stack, FOTableWithVariableHeaders table, FOTableRow row)
        {
            FOTableHeader retval = (FOTableHeader)
            reloadHeaderOrFooterFromXMLToGetNewMarkers(rc, stack, table, row, true);
            row.setApplicableHeader(retval);

            return retval;
        }
        private FOTableFooter reloadFooterFromXMLToGetNewMarkers(RenderingContext rc, AreaStack stack, FOTableWithVariableHeaders table, FOTableRow row)
        {
            FOTableFooter retval = (FOTableFooter)
            reloadHeaderOrFooterFromXMLToGetNewMarkers(rc, stack, table, row, false);
            row.setApplicableFooter(retval);

            return retval;
        }

        public FOTableHeaderOrFooter reloadHeaderOrFooterFromXMLToGetNewMarkers(RenderingContext rc, AreaStack stack, FOTableWithVariableHeaders table, FOTableRow row, bool is_header)
        {
            long table_marker_end = 0;
            if (is_header)
            {
                table_marker_end = table.getHeaderByteOffset();
            }
            else
            {
                table_marker_end = table.getFooterByteOffset();
            }
            // A byte offset of 0 means the table has no stored header or footer. The row's
            // applicable one is then set to null by the callers.
            if (table_marker_end == 0)
            {
                return null;
            }

            FOTableHeaderOrFooter retval = null;
            if (is_header)
            {
                retval = new FOTableHeader(rc);
            }
            else
            {
                retval = new FOTableFooter(rc);
            }
            retval.setParent(table);
            retval.setLastRowForMarkers(row);

            XMLContext xml_context = new XMLContext();
            if (is_header)
            {
                retval.setProperties_ZOrder_Parent(table.getHeaderAttributes(), xml_context, false);
            }
            else
            {
                retval.setProperties_ZOrder_Parent(table.getFooterAttributes(), xml_context, false);
            }

            IntermediateFormat temporary_format = rc.getIntermediateFormat();
            SubsetIterator header_cell_iterator = null;

            // header footer reading!
            if (is_header)
            {
                string temp_path
                    = temporary_format.getTempFileFullPath();
                header_cell_iterator = new HeaderIterator(temporary_format,
                    table_marker_end, temp_path);
            }
            else
            {
                header_cell_iterator
                    = new FooterIterator(temporary_format, table_marker_end,
                    temporary_format.getTempFileFullPath()
                    );
            }

            MultiFlowReader reader_manager = rc.getCurrentMultiFlowReader();
            ibex4.reading.ps.FlowReader reader = reader_manager.getReader();
            if (reader != null)
            {
                // The new header or footer is pushed so the reader places the content it reads
                // into it. It is popped right after.
                stack.push(retval);
                reader.advanceWithNewContext(rc, header_cell_iterator, true, stack);
                stack.pop();
            }
            // The iterator is closed even when no reader was available.
            header_cell_iterator.close();
            return retval;
        }


        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            // expanding background images if necessary and the
            // bpd is larger than the content bpd
            applyAnyRelativePositioning();
            FOTable table = getContainingTable();
            foreach (FOTableRow row in this)
            {
                row.performPostLayoutExpansionAndAlignment(rc);
            }
        }



        public void setRowWidthToWidthOfCells(RenderingContext rc, FORegion region, AreaStack stack, FOTable table)
        {
            // this is for special tables which are colspanned in cells
            // which cannot lay out horizontally
            // just set child rows
            int cumulative_degrees_from_region = getCumulativeRotationDegreesFromRegion();
            int cumulative_offset_from_regionV = getCumulativeOffsetFromRegionV(stack);

            int minFormattingDepth = rc.getMinFormattingDepth();

            // The loop stops at the first unformatted row, so later rows keep their width.
            foreach (FOTableRow row in this)
            {
                // we need to stop now if no cells here to force width beyond the end 
                // of a page if we have tables with no widths
                if (!row.formatted)
                { break; }
                int accumulator = 0;

                accumulator += row.getBorderAndPaddingStart();
                accumulator += row.getBorderAndPaddingEnd();

                foreach (FOTableCell cell in row)
                {
                    accumulator += cell.allocation_ipd;
                }
                // Example: start and end border/padding of 2 each, with cells of 100 and 150,
                // gives a row width of 254.
                row.allocation_ipd = accumulator;
            }
        }
        // 11MAY14 when we split tables it was guessing at the split point between the
        // body and its child rows (which negates having two split points). thus, we
        // need to override this to make sure that we ONLY consider the children of
        // the rows when we try to split tables.
        
        // 11JUN needed to override for Header and Footer too, since they can contain
        // rows.
        protected override IEnumerable getChildrenDownPageForSplitting()
        {
            // Only rows are offered as split points, so a table split never falls between the body
            // and its rows.
            return getRowCollection();
        }

        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            if (m_rows == null)
            {
                return null;
            }
            return m_rows.first();
        }


        public void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion)
        {
            // The body grows by the same amount as its last row. An empty body still grows itself.
            allocation_block_progression_dimension += expansion;
            content_block_progression_dimension += expansion;
            if (m_rows != null && m_rows.size() > 0)
            {
                FOTableRow last_row = m_rows.last();
                last_row.expandLastRowToMeetTableHeight(rc, expansion);
                // The last row is aligned again after growing, so its cells follow the new height.
                last_row.performPostLayoutExpansionAndAlignment(rc);
            }
        }
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            // In the separate model only padding counts, and in the collapsing model borders and
            // padding do. Rows are then summed up to the first unformatted row, so the height
            // covers only the leading rows already laid out.
            allocation_block_progression_dimension = 0;
            if (SeparationHelper.getIsSeparate(this))
            {
                allocation_block_progression_dimension = amountOfBlockPDPadding();
            }
            else
            {
                allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
            }
            // tbody block-progression-dimension is different from that of the tr
            // body wants its own to height to be the sum of the those of its children who have been formatted
            // rows want their own to height to be the sum of the tallest cell's bpd

            if (m_rows.empty())
            {
                return;
            }

            int minFormattingDepth = rc.getMinFormattingDepth();

            foreach (FOTableRow row in this)
            {
                // stop collecting height when we have hit a row which needs more layout
                if (!row.formatted)
                {
                    break;
                }
                allocation_block_progression_dimension +=
                    row.allocation_block_progression_dimension;
            }
            setBlockProgressionDimensionIfSpecified(false);
        }


        // START IPDFWritable methods
        // ***************************IPDFWritable********************************
        public IPDFWriter getWriter()
        {
            return new PDFFOTableBodyWriter();
        }
        // ***************************END IPDFWritable****************************
        // END IPDFWritable methods

        protected void deleteRows(int after, int count)
        {
            if (m_rows != null)
            {
                // Each removal takes the row that has shifted into position after, so consecutive
                // rows are removed.
                for (int ir = 0; ir < count; ir++)
                {
                    if (ir < m_rows.size())
                    {
                        m_rows.remove_at(after);
                    }
                }
            }
        }
        protected void deleteRow(FOTableRow row)
        {
            if (m_rows != null)
            {
                m_rows.Remove(row);
            }

        }

        // START Visitor methods
        // ***************************Visitor********************************
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);
            // only visit the rows if the visitor has not finished
            if (!visitor.getFinished())
            {
                if (m_rows != null)
                {
                    m_rows.accept(visitor);
                }
            }
            visitor.pop();
        }
        // ***************************END Visitor********************************
        // END Visitor methods


        #region SolutionHelpers

        public override void getPartialSolutionsImpl(RenderingContext rc,
            AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableBody(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc,
            AreaStack stack, FORegion region, Solution best,
            ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableBody(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);
        }

        /// <summary>
        /// The row tested is the first one not yet accepted: accepted blocks plus those held by
        /// keep-with-next.
        /// </summary>
        public bool shouldTryAndSplitRow(RenderingContext rc, int acceptedBlocks, int blocksWithKeepWithNext, int availableExcludingHeader, GetAreaContext context)
        {
            // we should split the body when the row has a keep-together and is longer than a region
            bool retval = false;
            // get the blocks
            if (m_rows != null && m_rows.size() > 0)
            {
                retval = true;

                FOTableRow next = null;
                int index = acceptedBlocks + blocksWithKeepWithNext;

                // just completed the last one - break
                if (!(index < m_rows.size()))
                {
                    retval = false;
                }
                else
                {
                    next = m_rows.getAt(index);

                    // cant do anything with an empty row
                    if (next.getCellCount() == 0) return false;

                    // don't try to split a row with keep together on
                    if (next.getKeepTogetherInPageOrColumn(rc, availableExcludingHeader))
                    {
                        // if some blocks have already been accepted
                        if (acceptedBlocks > 0)
                        {
                            retval = false;
                        }
                        // may have gone beyond the end of a table with
                        // no accepted blocks - this indicates that the
                        // region is too small for the row with keep together
                        // so we must split the row even if keep-together is
                        // set.
                        else if (!context.getAtTopOfPage())
                        {
                            retval = false;
                        }
                    }
                }
            }
            return retval;
        }


        // 09JUL14 added this to handle lengthy rows.
        // 12JUN added header as a simple parameter because it isn't approved until it splits
        // which is after the table columns are set!
        // 10JUN added cells_which_finished_in_last_row to handle cells which end proper in the last row which need to be resized
        public void splitCellsPassingThroughLastRow(RenderingContext rc, AreaStack stack, FORegion region,
            ExtendedMap<FOTableCell, int> dangling,
            FOTableBody head,
            bool ignore_cells_starting_in_this_row
            , int current_column_number
            )
        {
            // Nothing is split unless both bodies have rows and some cells run past head.
            if (head == null || head.size() == 0 || size() == 0) return;
            if (dangling == null || dangling.empty()) return;
            FOTableRow headLastRow = head.getLastRow();
            FOTableRow thisFirstRow = getFirstRow();
            ExtendedList<object> cellsToExpandInLastRow = new ExtendedList<object>();
            ExtendedList<object> created_empty_holder_cells = new ExtendedList<object>();
            foreach (var cell in dangling.Keys)
            {
                // When requested, cells that start in head's last row are left for
                // splitRowspanCellsEndingInLastRow.
                if (ignore_cells_starting_in_this_row)
                {
                    if (headLastRow.Contains(cell))
                    {
                        continue;
                    }
                }
                splitCell(rc, stack, region.allocation_block_progression_dimension, region, head, cell, headLastRow, thisFirstRow, cellsToExpandInLastRow, false, current_column_number, created_empty_holder_cells);



                // now increase the rowspans on what remains by dangling -x
                // since we have the split and data in cell sizes
                int x = IntHelper.intFromObject(dangling[cell]);
                if (x > 0)
                {
                    // The rowspan is only ever raised here, never lowered.
                    if (x > cell.getRowspan())
                    {
                        cell.setRowspan(x);
                    }
                }

            }
            int lastrow_index = head.size() - 1;
            // Cells whose content stayed in head are resized first, then the empty holder cells,
            // so both fill head's last row.
            headLastRow.resizeCellsFinishingInThisRow(rc, stack, new Spacing(false), current_column_number, head, lastrow_index, cellsToExpandInLastRow);
            headLastRow.resizeCellsFinishingInThisRow(rc, stack, new Spacing(false), current_column_number, head, lastrow_index, created_empty_holder_cells);
        }

        // 12JUN added the region. It is used to check the available space in
        // the split cell - which needs to be small to catch rows which just dont fit
        public void splitRowspanCellsEndingInLastRow(RenderingContext rc, AreaStack stack, FORegion region,
            FOTableBody head, ExtendedList<object> cellsWhichFinishedInTheLastRowOfHead
            , int current_column_number
            )
        {
            if (ExtendedList<object>.empty(cellsWhichFinishedInTheLastRowOfHead) || head == null || head.size() < 1 || size() < 1)
            {
                return;
            }
            FOTableRow headLastRow = head.getLastRow();
            FOTableRow thisFirstRow = getFirstRow();
            ExtendedList<object> cellsToExpandInLastRow = new ExtendedList<object>();
            ExtendedList<object> created_empty_holder_cells = new ExtendedList<object>();

            foreach (object objecte in cellsWhichFinishedInTheLastRowOfHead)
            {
                FOTableCell cell = (FOTableCell)objecte;
                // Only cells that span more than one row are split. A single-row cell ending here
                // belongs wholly to head.
                if (cell.getRowspan() > 1)
                {
                    splitCell(rc, stack, region.allocation_block_progression_dimension, region, head, cell, headLastRow, thisFirstRow, cellsToExpandInLastRow,
                        true, current_column_number, created_empty_holder_cells
                        );
                }
            }
            int lastrow_index = head.size() - 1;
            headLastRow.resizeCellsFinishingInThisRow(rc, stack, new Spacing(false), current_column_number, head, lastrow_index, cellsToExpandInLastRow);
            // the empty holder cells are not resized here: their rowspan is set to 1 and
            // the mergeCells algorithm of P1R1 will remove the cell
        }

        private void splitCell(RenderingContext rc, AreaStack stack, int real_region_height, FORegion working_region,
            FOTableBody head, FOTableCell cell, FOTableRow headLastRow, FOTableRow thisFirstRow,
            ExtendedList<object> cellsToExpandInLastRow, bool cellFinishesInThisRow, int current_column_number
            , ExtendedList<object> created_empty_holder_cells
            )
        {
            int head_original_measure = head.allocation_block_progression_dimension;

            bool cellHasBeenSplit = cell.getHasBeenSplit();

            ObjectWithAttributes parentObject = cell.getParent();
            FOTableRow parent = (FOTableRow)parentObject;

            // the contents of a cell which line breaks on one page but spills over the next must themselves
            // be broken when they split, so find the lines which go over and break them
            // before splitting the body on the table.
            //	split the cell into two: FOTableCell AddedCell, and FOTableCell cell
            //	remove AddedCell from head - AddedCell is the content previously existing in the cell on the previous pages!
            //	add AddedCell to thisFirstRow
            head.recalculateOwnBlockProgressionDimension(rc);
            int cum_bpd_to_here_in_head = cell.getCumulativeOffsetFromTableBody(null);

            // This is the space from the top of the cell down to the bottom of head, which is all
            // the room the split cell may use. head is recalculated first so this height reflects
            // its current rows.
            int available_mpd = head.allocation_block_progression_dimension - cum_bpd_to_here_in_head;

            GetAreaContext context2 = new GetAreaContext();
            context2.setAtTopOfPage(false).
                setAtTopOfColumn(false).
                setMps(available_mpd);
            PositionAndSplitHelper helper = new PositionAndSplitHelper();

            FOTableCell addedCell = null;
            SolutionTree solution_tree = helper.splitCell(rc, stack, working_region, cell, available_mpd, current_column_number
                );
            SolutionEvaluator selector = new SolutionEvaluator();
            solution_tree.best = selector.chooseBest(rc, real_region_height, working_region, solution_tree.solutions, true);
            selector.trim(solution_tree.best);
            bool entire_thing = false;
            // If exactly one block is wholly accepted, the whole cell content fits in head.
            // Otherwise, the first sub-solution is used to split the content.
            if ((solution_tree.best is RegionSplittingSolution))
            {
                if (solution_tree.best.fully_accepted_blocks_collection.size() == 1)
                {
                    entire_thing = true;
                }
                else
                {
                    if (solution_tree.best.getSubSolutionCount() > 0)
                    {
                        ExtendedList<object> subsols = solution_tree.best.getSubSolutions();
                        Solution first_sol = (Solution)subsols.first();
                        solution_tree.best = first_sol;
                        addedCell = (FOTableCell)cell.split(rc, stack, working_region, solution_tree.best, null, current_column_number);
                    }
                }
            }
            // The content stays in the original cell in head. An empty tail part is added to the
            // first row of this body, so the column stays covered there.
            if (entire_thing)
            {
                FOTableCell extra_suffix = new FOTableCell(rc);
                extra_suffix.setFlagsColspanEtcFrom(cell);
                extra_suffix.setParent(parent);
                extra_suffix.appendAttributesFrom(cell);
                extra_suffix.setAreaFieldsAndColorsFrom(cell, false, true);
                extra_suffix.setPart(ePart.tail);
                extra_suffix.setBordersToCloneOf(cell);
                // 09JUL14 - need to suppress the top border to emulate the P1R1 stuff
                extra_suffix.suppressTopBorderOfTrailingPart();

                thisFirstRow.insertInColumnNumberPosition(extra_suffix, true);

                // 09JUL14 set the original cell to be the middle or head, because it will
                // be shifted up
                if (cell.getHasBeenSplit())
                {
                    cell.setPart(ePart.middle);
                }
                else
                {
                    cell.setPart(ePart.head);
                }
                // 09JUL14 - need to suppress the bottom border to emulate the P1R1 stuff
                cell.suppressBottomBorderOfLeadingPart();

                // correct the rowspans only
                int rowspan = cell.getRowspan();
                // rows_rem is the number of rows the cell covers within head. When head's last row
                // has itself been split, that row continues into this body, so it is not counted.
                // Example: rowspan 4, 3 rows to the end of head, last row split: rows_rem is 2 and
                // the tail spans 2.
                int rows_rem = head.getRowsToEndOfTable(parent);
                FOTableRow last = head.getLastRow();
                if (last != null && last.getHasBeenSplit())
                {
                    rows_rem--;
                }
                // The tail always spans at least one row, even when the cell ended inside head.
                extra_suffix.setRowspan(Math.Max(1, rowspan - rows_rem));
                cellsToExpandInLastRow.push_back(cell);
            }
            else if (addedCell == null)
            {
                // continuation case  when we are dealing with a cell which spans a table column and row
                FOTableCell extra_head = new FOTableCell(rc);
                created_empty_holder_cells.push_back(extra_head);
                extra_head.setFlagsColspanEtcFrom(cell);
                extra_head.setParent(parent);
                extra_head.appendAttributesFrom(cell);
                extra_head.setAreaFieldsAndColorsFrom(cell, false, true);
                // 09JUL14 set the new cell to be the middle or head
                if (extra_head.getHasBeenSplit())
                {
                    extra_head.setPart(ePart.middle);
                }
                else
                {
                    extra_head.setPart(ePart.head);
                }
                extra_head.setBordersToCloneOf(cell);
                // 09JUL14 - need to suppress the bottom border to emulate the P1R1 stuff
                extra_head.suppressBottomBorderOfLeadingPart();
                // The holder takes the cell's place in the head row, so the head keeps a cell in
                // that column.
                parent.replace(cell, extra_head);	// horizontal cell!

                // this cell remains in the previous row, but as the tail if it overlaps the bottom
                cell.setPart(ePart.tail);
                // 09JUL14 - need to suppress the top border to emulate the P1R1 stuff
                cell.suppressTopBorderOfTrailingPart();
                // fix the expansion - this is now the tail so we dont want to predict 
                cell.setExpansionForRowSpan(0);

                // The holder covers only the head's last row, and the moved cell keeps the rest of
                // the span. Example: rowspan 3 gives a holder of 1 and a moved cell of 2.
                int x = extra_head.getRowspan();
                if (x > 1)
                {
                    extra_head.setRowspan(1);
                    cell.setRowspan(x - 1);
                    extra_head.setExpansionForRowSpan(0);
                    // because we have changed the rowspan which might affect base-alignment
                    extra_head.recalcOwnBPDAfterLockCheck(rc);
                }

                thisFirstRow.insertInColumnNumberPosition(cell, true);
            }
            else
            {
                // remove cell from R1, and replace by addedCell:
                parent.replace(cell, addedCell);

                // fix the part descriptions!
                if (!cellHasBeenSplit)
                {
                    addedCell.setPart(ePart.head);
                }
                else
                {
                    addedCell.setPart(ePart.middle);
                }
                addedCell.setFlagsColspanEtcFrom(cell);
                addedCell.setParent(parent);
                addedCell.appendAttributesFrom(cell);
                // fix the expansion - this is now the head so we dont want to predict 
                addedCell.setExpansionForRowSpan(0);
                // 09JUL14 - need to suppress the bottom border to emulate the P1R1 stuff
                addedCell.suppressBottomBorderOfLeadingPart();
                addedCell.recalculateOwnBlockProgressionDimension(rc);


                cell.setPart(ePart.tail);
                // 09JUL14 - need to suppress the top border to emulate the P1R1 stuff
                cell.suppressTopBorderOfTrailingPart();
                cell.setExpansionForRowSpan(0);


                // A cell that ended in head's last row needs only one row here. Otherwise the tail
                // keeps the rows beyond head. Example: rowspan 5 with 2 rows to the end of head
                // gives a tail of 3.
                if (cellFinishesInThisRow)
                {
                    cell.setRowspan(1);
                }
                else
                {
                    int orig_rowspan = cell.getRowspan();
                    int rows_to_end_of_table = head.getRowsToEndOfTable(parent);
                    cell.setRowspan(orig_rowspan - rows_to_end_of_table);
                }

                thisFirstRow.insertInColumnNumberPosition(cell, true);
                cellsToExpandInLastRow.push_back(addedCell);
            }
        }

        // 03.01.2011 changed this to take into account the fact that a tbody
        // which starts on a second page may have empty rows which are
        // spanning areas md, hence inaccurate results.
        // this method returns either 0, or the number of rows from
        // the specified row to the end of the rows list.
        private int getRowsToEndOfTable(FOTableRow row_cell_start_in)
        {
            if (m_rows == null || m_rows.empty()) { return 0; }
            int retval = 0;
            bool found = false;
            foreach (FOTableRow row in m_rows)
            {
                if (row == row_cell_start_in) { found = true; }
                if (found)
                {
                    retval++;
                    continue;
                }
            }
            return retval;
        }

        public FOTableRow getFirstRow()
        {
            if (m_rows.size() > 0)
            {
                return m_rows.first();
            }
            return null;
        }

        public FOTableRow getLastRow()
        {
            if (m_rows.size() > 0)
            {
                return m_rows.last();
            }
            return null;
        }

        /// <summary>
        /// The map holds, for each spanning cell, how many rows it still covers after the current
        /// one. Decrementing happens before addNewDanglingCells on each row, so a new cell is not
        /// counted down in its own starting row. Example: a cell with rowspan 3 starts in row 0 and
        /// is stored as 2. It drops to 1 at row 1 and to 0 at row 2, where it is reported as
        /// finishing. It is removed when row 3 runs.
        /// </summary>
        private void reduceCountOnExistingDanglingCells(ExtendedMap<FOTableCell, int> dangling)
        {
            if (dangling == null || dangling.empty())
            {
                return;
            }
            ExtendedList<FOTableCell> els_to_be_removed = new ExtendedList<FOTableCell>();
            foreach (KeyValuePair<FOTableCell, int> e in dangling)
            {
                els_to_be_removed.push_back(e.Key);
            }
            // The keys are copied into a separate list first, because entries are removed or
            // rewritten while the pass is running.
            foreach (FOTableCell e in els_to_be_removed)
            {
                if (dangling.ContainsKey(e))
                {
                    int new_val = dangling[e];
                    // A value of 0 means the cell was reported as finishing on the previous row,
                    // so it is dropped now rather than counted down below zero.
                    if (new_val < 1)
                    {
                        dangling.remove(e);
                    }
                    else
                    {
                        dangling[e] = new_val - 1;
                    }
                }
            }
        }

        private void addNewDanglingCells(ExtendedMap<FOTableCell, int> dangling, FOTableRow row)
        {
            foreach (FOTableCell cell in row)
            {
                int rowspan = cell.getRowspan();
                if (rowspan > 1)
                {
                    // The stored count excludes the starting row, so a cell with rowspan 1 is
                    // never tracked.
                    dangling.Add(cell, rowspan - 1);
                }
            }
        }
        private ExtendedList<object> getDanglingCellsFinishingInThisRow(
            ExtendedMap<FOTableCell, int> dangling, bool is_last_row_in_table)
        {
            ExtendedList<object> retval = new ExtendedList<object>();
            if (dangling != null && !dangling.empty())
            {
                foreach (KeyValuePair<FOTableCell, int> e in dangling)
                {
                    int value = IntHelper.intFromObject(e.Value);
                    // A value of 0 means the cell ends in this row. On the last row of the body
                    // every remaining dangling cell is returned, so cells that run past the body
                    // are also resized to its bottom edge.
                    if (value == 0 || is_last_row_in_table)
                        retval.push_back(e.Key);
                }
            }
            return retval;
        }
        public ObjectWithAttributes remove_first()
        {
            if (m_rows == null || m_rows.empty()) { return null; }
            return m_rows.remove_first();
        }
        public override bool empty()
        {
            return m_rows == null || m_rows.empty();
        }

        public FOTableFooter getFooterFromLastRow()
        {
            if (empty()) return null;
            FOTableRow last_row = m_rows.last();
            if (last_row != null)
            {
                return last_row.getApplicableFooter();
            }
            return null;
        }
        public FOTableHeader getHeaderFromLastRow()
        {
            if (empty()) return null;
            FOTableRow last_row = m_rows.last();
            if (last_row != null)
            {
                return last_row.getApplicableHeader();
            }
            return null;
        }

        public FOTableBody formatPrevailingHeaderOrFooter(RenderingContext rc, AreaStack stack,
            int cumulative_b_p_d, int bpd_limit, bool discardOverflow,
            FOTable table, FOTableHeaderOrFooter header_or_footer
            , int current_column_number_zerobased
            )
        {
            // With no header or footer, the stack is left untouched.
            if (header_or_footer == null) { return this; }
            // This expects this body on top of the stack. It is popped so the header or footer is
            // positioned as a sibling, then pushed back before returning.
            stack.pop();
            header_or_footer.calcTraits();
            if (header_or_footer is FOTableHeader)
            {
                table.collapseHeaderBorders(table, (FOTableHeader)header_or_footer);
            }
            else
            {
                table.collapseFooterBorders(table, (FOTableFooter)header_or_footer);
            }
            LayoutManager.PositionChildBlock(rc, stack, header_or_footer, cumulative_b_p_d, current_column_number_zerobased);
            header_or_footer.positionChildBlocks(rc, stack,
                header_or_footer.getBlockProgressionDimensionLimit(),
                header_or_footer.getDiscardOverflow(rc),
                new Spacing(false), current_column_number_zerobased
                );
            stack.push(this);

            return this;
        }

        public override void PreProcessBeforeCalculatingIndents(RenderingContext rc)
        {
            // In the collapsing model the body's own border widths are zeroed before indents are
            // worked out, so they add nothing to the indent.
            if (SeparationHelper.getIsCollapse(this))
            {
                setBordersWidthsToZero();
            }
        }

        public override int getAdditionalCostIfLastElementOnPage(bool head_is_leading_part)
        {
            // An empty body adds no cost. Otherwise the cost is that of its last row.
            if (empty()) { return 0; }
            FOTableRow last = getLastRow();
            return last.getAdditionalCostIfLastElementOnPage(head_is_leading_part);
        }

        public override string getDescriptionForErrorMessages()
        {
            return "table-body";
        }

        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            AutoData retval = new AutoData();
            if (checkForSpecifiedWidths(retval))
            {
                return retval;
            }

            // Only the first AutoLayoutBodyRowsToConsider rows are measured. The counter is raised
            // before the check, so exactly that many are used.
            int i = 0;
            foreach (FOTableRow row in this)
            {
                i++;
                if (i > rc.Settings.AutoLayoutBodyRowsToConsider) { break; }
                AutoData child = row.getCalculateAutoDataImpl(rc, depth);

                int bap_ipd = getBorderAndPaddingInline();

                // The body's inline border and padding are added to each row's longest word, so
                // the minimum width covers them too.
                child.longest_word_mps += bap_ipd;
                if (child != null)
                {
                    // Each figure is the largest over the measured rows, because the body must be
                    // as wide as its widest row.
                    retval.all_words_mps = Math.Max(retval.all_words_mps, child.all_words_mps);
                    retval.longest_word_mps = Math.Max(retval.longest_word_mps, child.longest_word_mps);
                    retval.maximum_width_specified = Math.Max(retval.maximum_width_specified, child.maximum_width_specified);
                    retval.minimum_width_specified = Math.Max(retval.minimum_width_specified, child.minimum_width_specified);
                }
            }
            return retval;
        }

        /// <summary>
        /// Rowspans are clamped so no cell claims rows past the end of this body. Example: in a
        /// 4-row body, a cell in row index 2 with rowspan 5 has rows_left 2, so it becomes 2.
        /// </summary>
        public void resetRowspansAtEndOfTable()
        {
            if (empty())
            {
                return;
            }
            int rows_left = m_rows.size();
            foreach (FOTableRow row in this)
            {
                foreach (FOTableCell cell in row)
                {
                    int rowspan = cell.getRowspan();
                    if (rowspan > rows_left)
                    {
                        cell.setRowspan(rows_left);
                    }
                }
                rows_left--;
            }
        }

        public int getCountOfChildren()
        {
            if (m_rows == null) return 0;
            return m_rows.size();
        }

        public ExtendedList<FOTableCell> getCellsStartingInFirstRow()
        {
            if (empty()) { return null; }
            FOTableRow row = getFirstRow();
            if (row == null) { return null; }
            ExtendedList<FOTableCell> retval = new ExtendedList<FOTableCell>();
            retval.add_range(row.getCells());

            return retval;

        }

        public ExtendedList<FOTableCell> getCellsEndingInLastRow()
        {
            if (empty()) { return null; }
            FOTable table = getContainingTable();
            if (table == null) { return null; }
            int cols = table.getHighestColumnNumberDiscovered();
            FOTableRow row = getLastRow();
            if (row == null) { return null; }


            ExtendedList<FOTableCell> cells_in_row = new ExtendedList<FOTableCell>();
            cells_in_row.add_range(row.getCells());
            // If the last row already has cells beyond the highest column number, it is taken as
            // covering every column and returned as is.
            if (cells_in_row.size() - 1 >= cols)
            {
                return cells_in_row;
            }
            int total_rows = size();
            int rows_checked = 0;
            cells_in_row.clear();
            foreach (FOTableRow i in this)
            {
                foreach (FOTableCell cell in i)
                {
                    // The cell reaches the last row when its start index plus its rowspan is at
                    // least the row count. Example: in 4 rows, a cell in row 1 with rowspan 3
                    // gives 1 + 3 = 4, so it is included. Every cell of the last row itself always
                    // qualifies.
                    if ((cell.getRowspan() + rows_checked) >= total_rows)
                    {
                        cells_in_row.push_back(cell);
                    }
                }
                rows_checked++;
            }
            return cells_in_row;
        }

        public int size()
        {
            if (m_rows == null) return 0;
            return m_rows.size();
        }

        /// <summary>
        /// With no row list, an empty enumerator is returned, so foreach loops over this body need
        /// no null check.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (m_rows == null)
            {
                return new ExtendedList<object>().GetEnumerator();
            }
            return m_rows.GetEnumerator();
        }


        public FOTableRow getAt(int index)
        {
            // An index at or past the row count throws rather than returning null.
            if (m_rows == null || !(m_rows.size() > index))
            {
                throw new IndexOutOfRangeException();
            }
            return m_rows.getAt(index);
        }

        /// <summary>
        /// used for validating the headers and footers which vary,
        /// it looks back at the last rows used which these tables
        /// return the previous header from the start of the previous body
        /// or from the same body
        /// </summary>
        /// <param name="target"></param>
        /// <param name="number_of_rows_to_fetch"></param>
        /// <returns></returns>
        public ExtendedList<FOTableRow> getNPreceedingRows(FOTableRow target, int number_of_rows_to_fetch)
        {
            ExtendedList<FOTableRow> retval = new ExtendedList<FOTableRow>();
            if (m_rows == null || m_rows.empty()) { return retval; }
            int target_index = m_rows.find(target);
            if (target_index < 0) { return retval; }
            // This returns up to n rows just before target, in order, without target itself.
            // Example: target at index 5 with n = 3 gives rows 2, 3 and 4. Target at index 1 gives
            // only row 0. An unknown target gives an empty list.
            int poss_remaining = Math.Min(target_index, number_of_rows_to_fetch);

            for (
                int i = (target_index - poss_remaining);
                i >= 0 && i < m_rows.size() && retval.size() < poss_remaining;
                i++
                )
            {
                retval.push_back(m_rows.getAt(i));
            }
            return retval;
        }

        public ExtendedList<FOTableRow> getRowCollection()
        {
            return m_rows;
        }

        public void collapseBorders(FOTable table)
        {
            if (table == null || !SeparationHelper.getIsCollapse(table)) { return; }
            calcTraits();

            CollapsedBorderResolver resolver = null;
            bool rtl = getRTL();
            if (rtl)
            {
                resolver = new CollapsedBorderResolverRTL(m_rc, table.getParent(), table, this);
            }
            else
            {
                resolver = new CollapsedBorderResolverLTR(m_rc, table.getParent(), table, this);
            }

            // Columns are assigned for all rows before the loop below resolves any of them.
            foreach (FOTableRow row in this)
            {
                row.calcTraits();
                row.assignCellsToColumns(table);
            }
            // With no header or footer, every row is collapsed as if this body were both first and
            // last in the table.
            for (int i = 0; i < size(); i++)
            {
                resolver.collapse(m_rows, i, null, null, true, true);
            }
        }

        // mainly used for tables, but in theory we want
        // the tr and subsidiaries to show in the output
        // the td is independent of the table, 
        // the rows are NOT
        public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
        {
            // A break is promoted only from the last row, and only once the body has been
            // completely loaded.
            return getCompletelyLoaded()
                && m_rows != null
                && child == m_rows.last();
        }

        public int recalculateHighestColumnNumberDiscovered(FOTable table, int rows_to_consider)
        {
            // The budget is checked after each row, so a non-empty body always handles its first
            // row. The remaining budget is returned for the next body.
            if (!empty())
            {
                foreach (FOTableRow child in m_rows)
                {
                    child.recalculateHighestColumnNumberDiscovered(table);
                    rows_to_consider--;
                    if (rows_to_consider < 1) { break; }
                }
            }
            return rows_to_consider;
        }

        /// <summary>
        /// this still needs to continue reading more rows after the 
        /// first page if the rowspan is larger than the first page
        /// so must look at the number of rows in the body (ie this)
        /// instead of the number of rows left in the table once this
        /// body is complete
        /// </summary>
        /// <param name="cells_extending_beyond_head"></param>
        /// <param name="cells_which_finished_in_last_row"></param>
        public void findDanglingRowspans2(
            ExtendedMap<FOTableCell, int> cells_extending_beyond_head,
            ExtendedList<object> cells_which_finished_in_last_row)
        {
            // rows_remaining includes the current row. A cell whose rowspan equals it ends exactly
            // in the last row of this body.
            int rows_remaining = getRowCollection().size();
            foreach (FOTableRow row in this)
            {
                foreach (FOTableCell cell in row)
                {
                    int rowspan = cell.getRowspan();
                    if (rowspan == rows_remaining)
                    {
                        // this is separate so
                        // that if the containing body is 
                        // ejected, the finished cell
                        // still gets resized if its
                        // owning row is
                        cells_which_finished_in_last_row.push_back(cell);
                    }
                    else if (rowspan > rows_remaining)
                    {
                        // This stores the rows spanned beyond this body, minus one. Example: in a
                        // 3-row body, a cell in row 1 with rowspan 4 has rows_remaining 2, so it
                        // is stored as 1.
                        cells_extending_beyond_head[cell] = rowspan - rows_remaining - 1;
                    }
                }
                rows_remaining--;
            }
        }

        #endregion
    }
}
