/*
 * Holds a table's bodies and columns and runs its layout: column numbering, column-width
 * calculation, whether the header and footer apply to each split fragment, stacking header, bodies
 * and footer in the block direction, aligning cell text on a character, and height warnings.
 * addColumn and addBody attach children and make the table their parent. While no body is stored
 * yet, addBody also scans the columns for the highest column number.
 * PreProcessBeforeCalculatingIndents assigns zero-based column numbers, and
 * calculateColumnWidthsIfRequired caches widths keyed on the allocated inline width. Header and
 * footer lookup is left to subclasses, which override getHeader, getFooter and the per-row
 * variants; this base returns null for all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.parser2;
using ibex4.parser;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.tables
{
    using System;
    using System.Collections;
    using System.Text;
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.destinations.pdf.writers;
    using ibex4.exceptions;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.logging;
    using ibex4.logical;
    using ibex4.properties;
    using ibex4.regions;
    using ibex4.renderer;
    using ibex4.utils;
    using ibex4.utils.columnwidthcalcs;
    using ibex4.utils.helpers;

    internal abstract class FOTable : BlockLevelNode, SupportsPartialSolutions, IPDFWritable, IVisitable
    {
        /// <summary>
        /// Running sum of fixed column widths built by getCanCalculateOwnWidthFromColumns. It holds
        /// the full table width only when that method returned true.
        /// </summary>
        private int _own_width_from_columns;
        /// <summary>
        /// Highest column number seen so far. It is only ever raised, through Math.Max.
        /// </summary>
        private int _highest_column_number_discovered;
        /// <summary>
        /// Identifier taken from the static seed at construction. initialiseHead copies it, so
        /// every fragment of a split table keeps the same id.
        /// </summary>
        private int _table_id;
        /// <summary>
        /// Value of allocation_ipd when the column widths were last calculated. Zero means they
        /// have not been calculated yet.
        /// </summary>
        protected int _column_widths_calculation_table_width;
        /// <summary>
        /// Lets callers record that the column-width warning has already been given for this table.
        /// </summary>
        private bool _haveWarnedAboutColumnWidths;
        /// <summary>
        /// Per-column widths from the column width calculator, indexed by zero-based column number.
        /// </summary>
        protected int[] m_column_widths_mps;
        /// <summary>
        /// Sum of m_column_widths_mps, recomputed on every calcColumnWidths call.
        /// </summary>
        private int m_total_column_widths;

        public abstract FOTable createObjectOfSameClass(RenderingContext rc);

        protected ExtendedList<FOTableBody> m_bodies = new ExtendedList<FOTableBody>();
        /// <summary>
        /// Cached reading of omit-header-on-break. not_yet_evaluated means the property has not
        /// been read yet.
        /// </summary>
        private TriState _omitHeaderOnBreak = TriState.not_yet_evaluated;
        private TriState _omitFooterOnBreak = TriState.not_yet_evaluated;
        /// <summary>
        /// Holds only FOTableColumn instances, because addColumn is the only adder here. Every loop
        /// in this class casts each item to FOTableColumn.
        /// </summary>
        private ExtendedList<Object> _columns = new ExtendedList<Object>();

        /// <summary>
        /// Shared by all tables. Each constructor call takes the current value and then increments
        /// it.
        /// </summary>
        private static int _table_id_seed = 677;

        public FOTable(RenderingContext rc) : base(rc)
        {
            // The seed goes back to zero once it passes this limit, so the post-increment below
            // can never overflow int.
            if (_table_id_seed > 2147483547)
            {
                _table_id_seed = 0;
            }

            this._table_id = _table_id_seed++;
        }

        public override Object Clone()
        {
            // The column width array is duplicated so the clone can be resized independently. Each
            // column is cloned and re-added through addColumn, which makes the clone its parent.
            FOTable c = (FOTable) base.Clone();
            if (null != this.m_column_widths_mps)
                c.m_column_widths_mps = (int[]) this.m_column_widths_mps.Clone();
            c._columns = new ExtendedList<Object>();
            foreach (FOTableColumn col in this._columns)
            {
                FOTableColumn colClone = (FOTableColumn) col.Clone();
                c.addColumn(colClone);
            }

            if (null != this.m_bodies)
            {
                // The cloned body list is re-parented to the clone, so its bodies point back to
                // the copy and not to this table.
                c.m_bodies = (ExtendedList<FOTableBody>) this.m_bodies.Clone();
                FormattingHelper.setParentOfAllChildrenInCollection(c, c.m_bodies);
            }

            return c;
        }

        /// <summary>
        /// An unsplit table, or the first part of a split one, always shows its header. A later
        /// part shows it unless omit-header-on-break is true.
        /// </summary>
        public bool getDoesHeaderApplyToThisFragment()
        {
            if (this.getHasBeenSplit())
            {
                if (!this.getIsLeadingPart()) //We are not part one
                {
                    return !this.getOmitHeaderOnBreak();
                }
            }

            return true;
        }

        /// <summary>
        /// Mirror of the header rule: the last part of a split table always shows its footer, and
        /// earlier parts show it unless omit-footer-on-break is true.
        /// </summary>
        public bool getDoesFooterApplyToThisFragment()
        {
            if (this.getHasBeenSplit())
            {
                if (!this.getIsTrailingPart()) //We are not part two
                {
                    return !this.getOmitFooterOnBreak();
                }
            }

            return true;
        }

        /// <summary>
        /// A null column is ignored. Otherwise the column gets this table as its parent and is
        /// appended, which fixes its position for the numbering passes.
        /// </summary>
        public void addColumn(FOTableColumn col)
        {
            if (null != col)
            {
                col.setParent(this);
                this._columns.push_back(col);
            }
        }

        public void addBody(FOTableBody body)
        {
            // The scan runs only while no body is stored, so it sees the columns added before the
            // first body. The result seeds the highest column number.
            if (null == this.m_bodies || this.m_bodies.empty())
            {
                //OK we need to tell the table the highest column number discovered

                this.updateHighestColumnNumberDiscoveredFromTableColumnElements();
            }


            if (null != body)
            {
                this.m_bodies.push_back(body);
                body.setParent(this);
            }
        }

        public int[] getColWidths()
        {
            return this.m_column_widths_mps;
        }

        /// <summary>
        /// Lets the factory choose a calculator, asks it for one width per column up to the highest
        /// column number discovered, and then totals them. For example, widths 3000, 5000 and 2000
        /// give m_total_column_widths = 10000.
        /// </summary>
        private void calcColumnWidths(RenderingContext rc, int referenceWidth)
        {
            int table_width = referenceWidth;

            var widther = ColumnWidthCalculatorFactory.make(rc, this);
            int hcnd = this.getHighestColumnNumberDiscovered();
            this.m_column_widths_mps = widther.calcColumnWidthsImpl(rc, this, referenceWidth, hcnd);
            this.m_total_column_widths = 0;
            for (int i = 0; i < this.m_column_widths_mps.Length; i++)
            {
                this.m_total_column_widths += this.m_column_widths_mps[i];
            }
        }

        /// <summary>
        /// Reports no room only when the remaining space from the context is zero or negative.
        /// Header and footer heights are not subtracted here.
        /// </summary>
        public bool getIsNoRoomConsideringHeaderAndFooter(GetAreaContext context)
        {
            int remaining_space_mps = context.getMps();

            if (remaining_space_mps <= 0)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Column numbers must be assigned before widths are worked out. In collapse mode the
        /// table's own border widths are set to zero.
        /// </summary>
        public override void PreProcessBeforeCalculatingIndents(RenderingContext rc)
        {
            if (null != this._columns)
                this.assignColumnNumbers();
            if (SeparationHelper.getIsCollapse(this))
            {
                this.setBordersWidthsToZero();
            }
        }

        /// <summary>
        /// A column without column-number follows on from the previous one, and an explicit value
        /// below 1 is logged and clamped to 1. Trace: no number gives 0, clamped to 1, so index 0
        /// and next 2. Another column with no number gets 2, so index 1 and next 3. A column with
        /// column-number 5 gets index 4 and next 6.
        /// </summary>
        private void assignColumnNumbers()
        {
            if (null == this._columns)
                return;

            int current_column_number = 0;

            foreach (FOTableColumn col in this._columns)
            {
                int this_column_number = current_column_number;
                if (col.GetHasProperty(Ids.column_number))
                {
                    Property column_number = col.get(Ids.column_number);
                    this_column_number = column_number.getInteger(col);
                    if (this_column_number < 1)
                    {
                        StringBuilder msg = new StringBuilder();
                        msg.Append("table-column").Append(" element has invalid ").
                            Append(Ids.names[(int) Ids.column_number]).Append(" attribute '").
                            Append(this_column_number).Append("'");
                        Logger.getLogger()
                            .warning(msg.ToString());
                        this_column_number = 1;
                    }
                }
                else
                {
                    if (this_column_number < 1)
                    {
                        this_column_number = 1;
                    }
                }

                int correct_column_number = this_column_number - 1;


                col.setCorrectColumnNumberZeroBased(correct_column_number);
                // The next implicit number is this column's one-based number plus one. An explicit
                // column-number therefore resets the sequence for the columns after it.
                current_column_number = this_column_number + 1;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when n is outside the column list.
        /// </summary>
        public FOTableColumn getColumn(int n)
        {
            if (n >= 0 && n < this._columns.Count)
                return (FOTableColumn) this._columns[n];
            else
                return null;
        }

        public ExtendedList<Object> getColumns()
        {
            return this._columns;
        }

        /// <summary>
        /// Each column takes the previous one-based number plus one, unless it sets column-number.
        /// For example, columns with no value, then 4, then no value give 1, 4 and 5, so the
        /// highest is 5. calcTraits runs first so that the column-number property can be read.
        /// </summary>
        private void updateHighestColumnNumberDiscoveredFromTableColumnElements()
        {
            if (!ExtendedList<Object>.empty(this._columns))
            {
                int absolute_column_number = 0;

                foreach (FOTableColumn col in this._columns)
                {
                    col.calcTraits();
                    int this_column_number = absolute_column_number + 1;
                    if (col.GetHasProperty(Ids.column_number))
                    {
                        this_column_number = col.get(Ids.column_number).getInteger(col);
                    }

                    this._highest_column_number_discovered = Math.Max(this._highest_column_number_discovered,
                        this_column_number);
                    absolute_column_number = this_column_number;
                }
            }
        }

        public bool getHaveWarnedAboutColumnWidths()
        {
            return this._haveWarnedAboutColumnWidths;
        }

        public void setHaveWarnedAboutColumnWidths(bool b)
        {
            this._haveWarnedAboutColumnWidths = b;
        }

        /// <summary>
        /// Tells the header, each body and the footer, in that order, to set their row widths from
        /// their cells, using the region of the current area stack.
        /// </summary>
        protected void resetRowWidths(RenderingContext rc, AreaStack stack)
        {
            FORegion reg = stack.getRegion();
            FOTableHeader header = this.getHeader();
            if (null != header)
            {
                header.setRowWidthToWidthOfCells(rc, reg, stack, this);
            }

            foreach (FOTableBody body in this.m_bodies)
            {
                body.setRowWidthToWidthOfCells(rc, reg, stack, this);
            }

            FOTableFooter footer = this.getFooter();
            if (null != footer)
                footer.setRowWidthToWidthOfCells(rc, reg, stack, this);


            return;
        }

        public int getTotalColumnWidths()
        {
            return this.m_total_column_widths;
        }

        public override string getDescriptionForErrorMessages()
        {
            return "table";
        }


        /// <summary>
        /// Only the bodies are offered as children that can split across pages. The header and
        /// footer are counted as fixed sizes through getSizeOfHeader and getSizeOfTrailer.
        /// </summary>
        protected override IEnumerable getChildrenDownPageForSplitting()
        {
            return this.m_bodies;
        }


        protected override int getSizeOfHeader()
        {
            return this.getPrevailingHeaderHeight();
        }

        protected override int getSizeOfTrailer()
        {
            return this.getPrevailingFooterHeight();
        }


        /// <summary>
        /// Only the last body grows, and it passes the extra height on to its own last row. Nothing
        /// happens when there are no bodies.
        /// </summary>
        public void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion)
        {
            FOTableBody expanded_body;
            if (null != this.m_bodies && this.m_bodies.size() > 0)
            {
                expanded_body = this.m_bodies.last();
                expanded_body.expandLastRowToMeetTableHeight(rc, expansion);
            }
        }

        /// <summary>
        /// The property is read once and cached. Only a specified value of exactly "true" counts,
        /// so anything else means the header repeats on breaks.
        /// </summary>
        public bool getOmitHeaderOnBreak()
        {
            if (this._omitHeaderOnBreak == TriState.not_yet_evaluated)
            {
                if (get(Ids.omit_header_on_break).getSpecifiedEquals("true"))
                    this._omitHeaderOnBreak = TriState.tru;
                else
                    this._omitHeaderOnBreak = TriState.flse;
            }

            return this._omitHeaderOnBreak == TriState.tru;
        }

        public bool getOmitFooterOnBreak()
        {
            if (this._omitFooterOnBreak == TriState.not_yet_evaluated)
            {
                if (get(Ids.omit_footer_on_break).getSpecifiedEquals("true"))
                    this._omitFooterOnBreak = TriState.tru;
                else
                    this._omitFooterOnBreak = TriState.flse;
            }

            return this._omitFooterOnBreak == TriState.tru;
        }


        /// <summary>
        /// Adds up size() over every body. The result is 0 when there are no bodies.
        /// </summary>
        public int getRowCountInAllBodies()
        {
            int n = 0;

            if (null != this.m_bodies && this.m_bodies.size() > 0)
            {
                foreach (FOTableBody body in this.m_bodies)
                {
                    n += body.size();
                }
            }

            return n;
        }

        public FOTableRow getLastRowInLastBody()
        {
            // this.empty() is true when every body is empty, so a table made only of empty bodies
            // returns null.
            if (!this.empty())
            {
                FOTableBody body = this.m_bodies.last();
                if (null != body)
                    return body.getLastRow();
            }

            return null;
        }

        /// <summary>
        /// Looks only at the first body. If that body is empty, the result is null even when later
        /// bodies have rows.
        /// </summary>
        public FOTableRow getFirstRowInFirstBody()
        {
            if (!this.empty())
            {
                FOTableBody body = this.m_bodies.first();
                if (null != body && !body.empty())
                    return body.getFirstRow();
            }

            return null;
        }

        /// <summary>
        /// Skips empty or null bodies and returns the first row of the first body that has one.
        /// </summary>
        public FOTableRow getFirstRowInAnyBody()
        {
            if (!this.empty())
            {
                foreach (FOTableBody b in this.m_bodies)
                {
                    if (null != b && !b.empty())
                    {
                        return b.getFirstRow();
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Returns a new writer on each call.
        /// </summary>
        public IPDFWriter getWriter()
        {
            return new PDFFOTableWriter();
        }

        /// <summary>
        /// The visitor is pushed before visiting and popped at the end. Visitors that look for
        /// breaks skip the header and footer. Other visitors see the footer before the header, and
        /// then the bodies, unless the visitor reports finished in between.
        /// </summary>
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getIsaBreakFindingVisitor())
            {
                if (!visitor.getFinished())
                {
                    FOTableHeader header = this.getHeader();

                    FOTableFooter footer = this.getFooter();

                    if (null != footer)
                    {
                        footer.accept(visitor);
                    }

                    if (null != header)
                    {
                        header.accept(visitor);
                    }
                }
            }

            if (!visitor.getFinished())
            {
                if (null != this.m_bodies && !this.m_bodies.empty())
                {
                    this.m_bodies.accept(visitor);
                }
            }

            visitor.pop();
        }

        /// <summary>
        /// Does nothing unless the table uses collapsed borders and both arguments are non-null.
        /// </summary>
        public void collapseHeaderBorders(FOTable table, FOTableHeaderOrFooter header)
        {
            if (header == null || table == null || !SeparationHelper.getIsCollapse(table))
                return;

            header.collapseBorders(table);
        }

        public void collapseFooterBorders(FOTable table, FOTableHeaderOrFooter footer)
        {
            if (footer == null || table == null || !SeparationHelper.getIsCollapse(table))
                return;

            // The footer's traits are calculated before its borders are collapsed. The header path
            // does not do this.
            footer.calcTraits();
            footer.collapseBorders(table);
        }

        /// <summary>
        /// Returns 0 when this fragment omits the header or when there is no header. Otherwise
        /// returns the header's allocated block-progression height.
        /// </summary>
        public int getPrevailingHeaderHeight()
        {
            if (!this.getDoesHeaderApplyToThisFragment())
            {
                return 0;
            }

            FOTableHeader header = this.getHeader();
            if (header == null)
            {
                return 0;
            }

            return header.allocation_block_progression_dimension;
        }

        public int getPrevailingFooterHeight()
        {
            if (!this.getDoesFooterApplyToThisFragment())
            {
                return 0;
            }

            FOTableFooter footer = this.getFooter();
            if (footer == null)
            {
                return 0;
            }

            return footer.allocation_block_progression_dimension;
        }


        /// <summary>
        /// Height = borders and padding, or padding only when borders are collapsed, + prevailing
        /// header + every body + prevailing footer. Example: padding 2000, header 5000, bodies
        /// 20000 and 30000, footer 4000 gives 61000.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            if (SeparationHelper.getIsSeparate(this))
            {
                this.allocation_block_progression_dimension =
                    this.getBordersAndPaddingBlockProgressionDimension();
            }
            else
            {
                this.allocation_block_progression_dimension = this.amountOfBlockPDPadding();
            }


            if (this.getDoesHeaderApplyToThisFragment())
            {
                this.allocation_block_progression_dimension += this.getPrevailingHeaderHeight();
            }

            foreach (FOTableBody body in this.m_bodies)
            {
                this.allocation_block_progression_dimension +=
                    body.allocation_block_progression_dimension;
            }

            if (this.getDoesFooterApplyToThisFragment())
            {
                this.allocation_block_progression_dimension += this.getPrevailingFooterHeight();
            }

            this.setBlockProgressionDimensionIfSpecified(false);
        }


        public void clearExpansionToRowSize()
        {
            _expansion_to_row_size = 0;
        }

        /// <summary>
        /// Split fragments share this value through initialiseHead.
        /// </summary>
        public int getTableId()
        {
            return this._table_id;
        }

        /// <summary>
        /// Relative positioning for the table is applied first. Then the header, bodies and footer
        /// run their own post-layout pass in document order.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            applyAnyRelativePositioning();

            FOTableHeader header = this.getHeader();
            if (null != header)
                header.performPostLayoutExpansionAndAlignment(rc);

            foreach (FOTableBody body in this.m_bodies)
            {
                body.performPostLayoutExpansionAndAlignment(rc);
            }

            FOTableFooter footer = this.getFooter();
            if (null != footer)
                footer.performPostLayoutExpansionAndAlignment(rc);
        }

        public int getHighestColumnNumberDiscovered()
        {
            return this._highest_column_number_discovered;
        }

        /// <summary>
        /// Only raises the stored value. A smaller new_value leaves it unchanged.
        /// </summary>
        public void updateHighestColumnNumberDiscovered(int new_value)
        {
            this._highest_column_number_discovered =
                Math.Max(this._highest_column_number_discovered, new_value);
        }

        public virtual bool getHeadersAndFootersAreDynamic()
        {
            return false;
        }

        public virtual FOTableHeader getHeader()
        {
            return null;
        }

        //this is the workhorse, applying a check for dynamic or empty content on behalf of the subclasses
        protected virtual FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row)
        {
            return null;
        }

        /// <summary>
        /// Returns null when this fragment omits the header. Otherwise the subclass picks the
        /// header that applies to the row.
        /// </summary>
        public FOTableHeader getHeaderWhichAppliesToThisRow(FOTableRow row)
        {
            if (!this.getDoesHeaderApplyToThisFragment())
            {
                return null;
            }

            return this.getHeaderWhichAppliesToThisRowImpl(row);
        }

        //this is the workhorse, applying a check for dynamic or empty content on behalf of the subclasses
        protected virtual FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row)
        {
            return null;
        }

        /// <summary>
        /// Returns null when this fragment omits the footer. Otherwise the subclass picks the
        /// footer that applies to the row.
        /// </summary>
        public virtual FOTableFooter getFooterWhichAppliesToThisRow(FOTableRow row)
        {
            if (!this.getDoesFooterApplyToThisFragment())
            {
                return null;
            }

            return this.getFooterWhichAppliesToThisRowImpl(row);
        }

        public virtual FOTableFooter getFooter()
        {
            return null;
        }

        public virtual void PositionHeader(RenderingContext rc, AreaStack stack, int current_column_number_zerobased)
        {
        }

        public virtual void PositionFooter(RenderingContext rc, AreaStack stack, int current_column_number_zerobased)
        {
        }

        /// <summary>
        /// Compares references, so only the exact first body instance matches, whatever Equals
        /// does.
        /// </summary>
        public bool getIsFirstBody(FOTableBody body)
        {
            if (null == this.m_bodies || this.m_bodies.empty())
                return false;
            else if ((object) this.m_bodies.first() == (object) body)
                return true;

            return false;
        }

        public bool getIsLastBody(FOTableBody body)
        {
            if (null == this.m_bodies || this.m_bodies.empty())
                return false;
            else if ((object) this.m_bodies.last() == (object) body)
                return true;

            return false;
        }

        public virtual FOTableHeader getHeaderForBorderCollapse()
        {
            return null;
        }

        public virtual FOTableFooter getFooterForBorderCollapse()
        {
            return null;
        }

        //The reason for having part is to allow PartialHeader or Footer in the future
        protected void position(RenderingContext rc, AreaStack stack, FOTableHeaderOrFooter part,
            int current_column_number_zerobased)
        {
            if (null != part)
            {
                part.calcTraits();

                LayoutManager.PositionChildBlock(rc, stack, part, this.cumulative_block_progression_dimension,
                    current_column_number_zerobased);

                part.positionChildBlocks(rc, stack, int.MaxValue, false, new Spacing(false),
                    current_column_number_zerobased);
                this.cumulative_block_progression_dimension += part.allocation_block_progression_dimension;
            }
        }

        /// <summary>
        /// Widths are recomputed only when none exist yet or when allocation_ipd has changed since
        /// the last calculation. If the columns are wider than the allocation, the table grows to
        /// fit. Example: allocation 100000, columns 120000 and inline borders plus padding 2000
        /// give allocation_ipd = 122000.
        /// </summary>
        protected void calculateColumnWidthsIfRequired(RenderingContext rc)
        {
            if (this._column_widths_calculation_table_width == 0 ||
                !(this._column_widths_calculation_table_width == this.allocation_ipd))
            {
                this.recalculateHighestColumnNumberDiscovered();
                this.calcColumnWidths(this.m_rc, this.content_ipd);
                this._column_widths_calculation_table_width = this.allocation_ipd;
            }

            if (this.m_total_column_widths > this.allocation_ipd)
            {
                this.allocation_ipd = (this.m_total_column_widths + this.getBorderAndPaddingInline());
            }
        }

        /// <summary>
        /// Stacks the parts top to bottom. With header 5000 and bodies of 20000 and 30000, the
        /// bodies get offsets 5000 and 25000 and the footer starts at 55000. The running total ends
        /// as the sum of all included heights.
        /// </summary>
        public void repositionHeaderBodiesAndFooter()
        {
            if (this.empty())
            {
                return;
            }

            this.cumulative_block_progression_dimension = 0;

            this.cumulative_block_progression_dimension = 0;
            if (this.getDoesHeaderApplyToThisFragment())
            {
                FOTableHeader h = this.getHeader();
                if (null != h)
                {
                    h.allocation_offset_top_edge = 0;
                    this.cumulative_block_progression_dimension += h.allocation_block_progression_dimension;
                }
            }

            foreach (FOTableBody body in this.m_bodies)
            {
                body.allocation_offset_top_edge = this.cumulative_block_progression_dimension;
                this.cumulative_block_progression_dimension += body.allocation_block_progression_dimension;
            }

            if (this.getDoesFooterApplyToThisFragment())
            {
                FOTableFooter f = this.getFooter();
                if (null != f)
                {
                    f.allocation_offset_top_edge = this.cumulative_block_progression_dimension;
                    this.cumulative_block_progression_dimension += f.allocation_block_progression_dimension;
                }
            }
        }

        /// <summary>
        /// Specified widths take precedence and end the calculation. Otherwise only the first entry
        /// in the body list is examined, because the loop always breaks after one pass. That body's
        /// longest word is widened by the table's inline borders and padding.
        /// </summary>
        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            AutoData auto_data = new AutoData();
            if (this.checkForSpecifiedWidths(auto_data))
            {
                return auto_data;
            }

            foreach (BlockOrInlineLevelNode block in this.m_bodies)
            {
                if (block is FOTableBody)
                {
                    var new_auto_data = block.getCalculateAutoDataImpl(rc, depth);
                    int bp = this.getBorderAndPaddingInline();
                    new_auto_data.longest_word_mps += bp;

                    if (null != new_auto_data)
                    {
                        auto_data.all_words_mps = Math.Max(auto_data.all_words_mps, new_auto_data.all_words_mps);
                        auto_data.longest_word_mps = Math.Max(auto_data.longest_word_mps, new_auto_data.longest_word_mps);
                        auto_data.maximum_width_specified = Math.Max(auto_data.maximum_width_specified,
                            new_auto_data.maximum_width_specified);
                        auto_data.minimum_width_specified = Math.Max(auto_data.minimum_width_specified,
                            new_auto_data.minimum_width_specified);
                    }
                }

                break; //Even if we don't use the data - we want to bail if it is wrong
            }


            return auto_data;
        }

        /// <summary>
        /// Only the last body is reset.
        /// </summary>
        public void resetRowspansAtEndOfTable()
        {
            FOTableBody dirty_body = this.last();
            if (null != dirty_body)
            {
                dirty_body.resetRowspansAtEndOfTable();
            }
        }

        /// <summary>
        /// Succeeds only when every column has a fixed, non-proportional column-width and the
        /// number of column elements equals the highest column number discovered. Example: three
        /// columns of 10000, 20000 and 30000 with highest number 3 return true and store 60000. On
        /// any early false the stored sum is partial.
        /// </summary>
        public override bool getCanCalculateOwnWidthFromColumns()
        {
            this._own_width_from_columns = 0;
            if (ExtendedList<Object>.empty(this._columns))
                return false;

            foreach (FOTableColumn col in this._columns)
            {
                if (!col.GetHasProperty(Ids.column_width))
                    return false;

                string s = col.get(Ids.column_width).getSpecifiedWithUnits();
                if (null == s || StringHelper.empty(s))
                    return false;

                if (s.StartsWith("proportional"))
                    return false;

                this._own_width_from_columns += col.get(Ids.column_width).getMps(this);
            }

            if (ExtendedList<Object>.size(this._columns) != this.getHighestColumnNumberDiscovered())
                return false;


            return true;
        }

        public override int getOwnWidthFromColumns()
        {
            return this._own_width_from_columns;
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
        /// Compares the resolved border-collapse string with "collapse" exactly. Any other value,
        /// including separate, gives false.
        /// </summary>
        public bool getBordersAreCollapsed()
        {
            string border_collapse = get(Ids.border_collapse).getString(this);

            if ("collapse".Equals(border_collapse))
                return true;
            return false;
        }

        /// <summary>
        /// First pass: cells are grouped by their highest zero-based column number, but only if
        /// table_align, or else text_align, is a single character. Keyword values longer than one
        /// character do not qualify. Second pass: within each column, the cells are grouped again
        /// by that character and aligned.
        /// </summary>
        public void applyStringColumnAligns()
        {
            if (this.empty())
                return;

            ExtendedMap<int, ExtendedList<FOTableCell>> cells_by_column_number =
                new ExtendedMap<int, ExtendedList<FOTableCell>>();

            foreach (FOTableBody b in this.m_bodies)
            {
                foreach (FOTableRow r in b.getRows())
                {
                    foreach (FOTableCell c in r.getCells())
                    {
                        string align_character = "";
                        string align_attribute = c.get(Ids.table_align).getSpecifiedWithUnits();
                        string text_align = c.get(Ids.text_align).getSpecifiedWithUnits();

                        if (null != align_attribute && align_attribute.Length == 1)
                        {
                            align_character = align_attribute;
                        }
                        else if (null != text_align && text_align.Length == 1)
                        {
                            align_character = text_align;
                        }

                        if (null != align_character && align_character.Length == 1)
                        {
                            int column = c.getColumnNumberHighestZeroBased();
                            if (cells_by_column_number.ContainsKey(column))
                            {
                                var l = cells_by_column_number[column];
                                if (null != l)
                                    l.push_back(c);
                            }
                            else
                            {
                                ExtendedList<FOTableCell> l = new ExtendedList<FOTableCell>();
                                l.push_back(c);
                                cells_by_column_number.Add(column, l);
                            }
                        }
                    }
                }
            }

            if (cells_by_column_number.Count < 1)
            {
                return;
            }

            foreach (var kvp in cells_by_column_number)
            {
                int column_number_zero_based = kvp.Key;
                ExtendedMap<Char, ExtendedList<FOTableCell>> cells_by_align_character =
                    new ExtendedMap<char, ExtendedList<FOTableCell>>();
                ExtendedList<FOTableCell> cells_in_column = cells_by_column_number[column_number_zero_based];

                if (null != cells_in_column)
                {
                    foreach (FOTableCell c in cells_in_column)
                    {
                        string align_character = "";
                        string align_attribute = c.get(Ids.table_align).getSpecifiedWithUnits();
                        string text_align = c.get(Ids.text_align).getSpecifiedWithUnits();
                        if (null != align_attribute && align_attribute.Length == 1)
                        {
                            align_character = align_attribute;
                        }
                        else if (null != text_align && text_align.Length == 1)
                        {
                            align_character = text_align;
                        }

                        if (null != align_character && align_character.Length == 1)
                        {
                            Char my_align_character = align_character[0];
                            if (cells_by_align_character.ContainsKey(my_align_character))
                            {
                                Object obj_cells = cells_by_align_character[my_align_character];
                                ExtendedList<FOTableCell> cells = (ExtendedList<FOTableCell>) obj_cells;
                                cells.push_back(c);
                            }
                            else
                            {
                                ExtendedList<FOTableCell> cells = new ExtendedList<FOTableCell>();
                                cells.push_back(c);
                                cells_by_align_character.Add(my_align_character, cells);
                            }
                        }
                    }

                    this.alignCellsForOneCharacter(cells_by_align_character);
                }
            }
        }

        /// <summary>
        /// For each character, the first line of the first block in every non-empty cell is
        /// collected. Each line is right-justified and its words positioned, and the largest
        /// distance of the character's last occurrence from the right edge is found. Example:
        /// distances 3000 and 6000 give a maximum of 6000, and every line is shifted so its
        /// character sits 6000 from the right.
        /// </summary>
        private void alignCellsForOneCharacter(ExtendedMap<Char, ExtendedList<FOTableCell>> cells_by_align_character)
        {
            foreach (var kvp in cells_by_align_character)
            {
                Char align_character = kvp.Key;
                LineList lines_in_cells = new LineList();
                ExtendedList<FOTableCell> cells = cells_by_align_character[align_character];

                foreach (FOTableCell c in cells)
                {
                    if (!c.empty())
                    {
                        Object ob = c.first();
                        if (ob is FOBlock)
                        {
                            FOBlock b = (FOBlock) ob;
                            IFormattedLineOrBlock ob2 = b.firstFormattedElement();
                            if (ob2 is FOLine)
                                lines_in_cells.Add((FOLine) (FOLine) ob2);
                        }
                    }
                }

                //Can't align one column sensibly - no value in doing so

                if (lines_in_cells.Count > 1)
                {
                    var j = new Justifier();

                    int maximum_xoffset_align_character_from_right = 0;
                    RenderingContext rc = this.getRC();
                    foreach (FOLine l in lines_in_cells)
                    {
                        j.expandLeaderAndSetAlignmentOffset_Right(rc, l.allocation_ipd, l);
                        ObjectWithAttributes p = l.getParent();
                        if (p is FOBlock)
                        {
                            l.PositionWords();
                        }

                        maximum_xoffset_align_character_from_right =
                            Math.Max(maximum_xoffset_align_character_from_right,
                                l.getXOffsetOfLastCharFromRight(align_character));
                    }

                    if (maximum_xoffset_align_character_from_right > 0)
                    {
                        foreach (FOLine l in lines_in_cells)
                        {
                            ObjectWithAttributes p = l.getParent();
                            if (p is FOBlock)
                            {
                                l.alignOnSingleCharacterFromRight(rc, (FOBlock) p, align_character,
                                    maximum_xoffset_align_character_from_right);
                            }
                        }
                    }
                }
            }
        }

        public FOTableBody first()
        {
            if (null == this.m_bodies || this.m_bodies.empty())
                return null;
            return this.m_bodies.first();
        }

        public FOTableBody last()
        {
            if (null == this.m_bodies || this.m_bodies.empty())
                return null;
            return this.m_bodies.last();
        }

        public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            if (null == this.m_bodies)
                return null;

            return this.m_bodies.first();
        }


        /// <summary>
        /// A table counts as empty when it has no bodies or when every body is empty.
        /// </summary>
        public override bool empty()
        {
            if (null == this.m_bodies || this.m_bodies.empty())
                return true;

            foreach (FOTableBody bod in this)
            {
                if (!bod.empty())
                {
                    return false;
                }
            }

            return true;
        }

        public override void initialiseHead(ObjectWithAttributes source)
        {
            // The column list and width array are taken over as references, not copied, so this
            // fragment and the source share the same column objects and widths.
            FOTable s = (FOTable) ((Object) source);
            this._borders_are_collapsed_to_cells = s._borders_are_collapsed_to_cells;
            this._columns = s._columns;
            this.m_column_widths_mps = s.m_column_widths_mps;
            this._expansion_to_row_size = s._expansion_to_row_size;
            this._highest_column_number_discovered = s._highest_column_number_discovered;
            this._table_id = s._table_id;

            base.initialiseHead(source);
        }


        /// <summary>
        /// When there is no body list, an empty enumerator is returned, so foreach over the table
        /// yields nothing.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (null == this.m_bodies)
            {
                return (new ExtendedList<FOTableBody>()).GetEnumerator();
            }
            else
            {
                return this.m_bodies.GetEnumerator();
            }
        }

        public ObjectWithAttributes remove_first()
        {
            if (null == this.m_bodies || this.m_bodies.empty())
                return null;

            return this.m_bodies.remove_first();
        }

        public int size()
        {
            if (null == this.m_bodies)
                return 0;

            return this.m_bodies.size();
        }

        public FOTableBody getAt(int index)
        {
            if (null == this.m_bodies || this.m_bodies.size() < index)
                throw new IndexOutOfRangeException();

            return this.m_bodies.getAt(index);
        }

        /// <summary>
        /// True only for the last body, and only once the table is completely loaded.
        /// </summary>
        public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
        {
            return (this.getCompletelyLoaded() && null != this.m_bodies && (object) child == (object) this.last());
        }

        /// <summary>
        /// Passes each body the value returned by the previous body, starting from 100. The loop
        /// stops early once a body returns a value below 1.
        /// </summary>
        private void recalculateHighestColumnNumberDiscovered()
        {
            int latest = 100;
            if (!this.empty())
            {
                foreach (FOTableBody body in this.m_bodies)
                {
                    latest = body.recalculateHighestColumnNumberDiscovered(this, latest);
                    if (latest < 1)
                        break;
                }
            }
        }

        /// <summary>
        /// Checks run only for an unlimited region with a non-zero height. The footer alone throws
        /// at 100% of the region height and warns at 80%. The header plus footer check is reached
        /// only when the footer alone is under 80%. Example: with region 100000, footer 50000 and
        /// header 45000 give 95000, which warns; a header of 55000 gives 105000, which throws.
        /// </summary>
        protected void WarnOnFooterTooBig()
        {
            FOTableFooter footer = this.getFooter();
            FOTableHeader header = this.getHeader();
            FORegion container = this.getContainingRegion();
            if (footer != null && container != null && !container.getIsLimited() &&
                container.allocation_block_progression_dimension != 0)
            {
                int footer_height = footer.allocation_block_progression_dimension;
                if (footer_height >= container.allocation_block_progression_dimension)
                {
                    throw new IbexTableFormatException("Height of table footer (at XML " + footer.getXMLLocation() +
                                                       ") exceeds region height");
                }


                if (footer_height >= container.allocation_block_progression_dimension * 0.8)
                {
                    Logger.getLogger()
                        .warning("Height of table footer (at XML " + footer.getXMLLocation() +
                                 ") exceeds 80% of region height");
                }
                else if (header != null)
                {
                    int header_height = header.allocation_block_progression_dimension;
                    if (footer_height + header_height >= container.allocation_block_progression_dimension)
                    {
                        throw new IbexTableFormatException("Height of table footer and header combined (at XML " +
                                                           footer.getXMLLocation() +
                                                           ") exceeds region height");
                    }
                    else if (footer_height + header_height >=
                             container.allocation_block_progression_dimension * 0.8)
                    {
                        Logger.getLogger()
                            .warning("Height of table footer and header combined (at XML " +
                                     footer.getXMLLocation() + ") exceeds 80% of region height");
                    }
                }
            }
        }

        /// <summary>
        /// Same thresholds as WarnOnFooterTooBig for the header alone: at least the region height
        /// throws, and at least 80% of it logs a warning.
        /// </summary>
        protected void WarnOnHeaderTooBig()
        {
            FOTableHeader header = this.getHeader();
            FORegion container = this.getContainingRegion();
            if (header != null && container != null && !container.getIsLimited() &&
                container.allocation_block_progression_dimension != 0)
            {
                int header_height = header.allocation_block_progression_dimension;
                if (header_height >= container.allocation_block_progression_dimension)
                {
                    throw new IbexTableFormatException("Height of table header (at XML " + header.getXMLLocation() +
                                                       ") exceeds region height");
                }
                else if (header_height >= container.allocation_block_progression_dimension * 0.8)
                {
                    Logger.getLogger()
                        .warning("Height of table header (at XML " + header.getXMLLocation() +
                                 ") exceeds 80% of region height");
                }
            }
        }
    }
}
