/*
 * Walks laid-out block content to find the first forced page or column break, or a block whose
 * column span does not fit in the remaining columns. getFinished turns true as soon as a break is
 * found. The top-of-page flag starts from the constructor and is cleared in pop once a block with
 * height has been left outside a table header. While it is set, break-before requests are ignored
 * unless the page parity does not match. Afterwards the caller reads whether a break was found,
 * whether it is a column break and which object caused it.
 */
namespace ibex4.visitors
{
    using ibex4.constants;
    using ibex4.formattingobjects;
    using ibex4.logical;
    using ibex4.regions;

    internal class ColumnOrPageBreakFindingVisitor : VisitorWithStack
    {
        private bool _break_found;
        private bool _at_top_of_page;
        private bool _break_is_column_break;
        private FORegion _region;
        private int _region_col_count;
        private int _current_column_number;
        private ObjectWithAttributes _breaking_object;

        public ColumnOrPageBreakFindingVisitor(FORegion region, bool top_of_page, int current_column_number)
        {
            this._region = region;
            this._at_top_of_page = top_of_page;
            this._region_col_count = region.getColumnCount();
            this._current_column_number = current_column_number;
        }

        public bool getBreakIsColumnBreak()
        {
            return this._break_is_column_break;
        }

        public override bool getFinished()
        {
            return this.getFoundPageBreak();
        }

        public bool getFoundPageBreak()
        {
            return this._break_found;
        }

        public ObjectWithAttributes getLastBreakBreakingObject()
        {
            return this._breaking_object;
        }

        public override bool getVisitFormattedElements()
        {
            return true;
        }

        public override bool getVisitInlineContent()
        {
            return false;
        }

        public override bool getIsaBreakFindingVisitor()
        {
            return true;
        }

        /// <summary>
        /// Leaving any node that took up height means later content is no longer at the top of the
        /// page; content inside a table header does not clear the flag.
        /// </summary>
        public override void pop()
        {
            ObjectWithAttributes attributes = this.peek();
            if ((attributes != null) && (attributes.allocation_block_progression_dimension > 0))
            {
                if (!this.m_stack.getInsideATableHeader())
                {
                    this._at_top_of_page = false;
                }
            }
            base.pop();
        }

        public override void visit(ObjectWithAttributes area)
        {
            if (area is BlockLevelNode)
            {
                BlockLevelNode node = (BlockLevelNode) area;
                ibex4.constants.BreakType pageOrColumnBreakAfter;
                // Only multi-column regions check span. A span greater than 1 but below
                // int.MaxValue that would run past the last column forces a break, e.g. span 2
                // from column 2 of 3 gives 4 > 3.
                if (this._region_col_count > 1)
                {
                    int span = node.getSpan();
                    if ((span > 1) && (span < 0x7fffffff))
                    {
                        if ((span + this._current_column_number) > this._region_col_count)
                        {
                            this._break_found = true;
                            this._breaking_object = area;
                            return;
                        }
                    }
                }
                pageOrColumnBreakAfter = area.getPageOrColumnBreakAfter();
                // Any break-after counts as found, but the breaking object is recorded only for a
                // column break.
                if (pageOrColumnBreakAfter != ibex4.constants.BreakType.None)
                {
                    this._break_found = true;
                    if (pageOrColumnBreakAfter == ibex4.constants.BreakType.column)
                    {
                        this._breaking_object = area;
                        this._break_is_column_break = true;
                    }
                }
                else
                {
                    ibex4.constants.BreakType pageOrColumnBreakBefore = area.getPageOrColumnBreakBefore();
                    if (pageOrColumnBreakBefore != ibex4.constants.BreakType.None)
                    {
                        // Even-page and odd-page breaks depend on the parity of the physical page
                        // number.
                        int pageNumberPhysical = area.getRC().getPageNumberPhysical();
                        bool flag = (pageNumberPhysical % 2) == 0;
                        // At the top of a page, a break-before is already satisfied unless it asks
                        // for the other parity, e.g. an even-page break on page 3 still breaks;
                        // every other break type is ignored there.
                        if (this._at_top_of_page)
                        {
                            if (pageOrColumnBreakBefore == ibex4.constants.BreakType.even_page)
                            {
                                if (!flag)
                                {
                                    this._breaking_object = area;
                                    this._break_found = true;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else if (pageOrColumnBreakBefore == ibex4.constants.BreakType.odd_page)
                            {
                                if (flag)
                                {
                                    this._breaking_object = area;
                                    this._break_found = true;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        // Away from the top of the page, column, page, even-page and odd-page
                        // breaks all count as found; any other type is ignored.
                        if (!this._at_top_of_page)
                        {
                            if (pageOrColumnBreakBefore == ibex4.constants.BreakType.column)
                            {
                                this._break_found = true;
                                this._break_is_column_break = true;
                                this._breaking_object = area;
                            }
                            else if (pageOrColumnBreakBefore == ibex4.constants.BreakType.page_before)
                            {
                                this._break_found = true;
                                this._breaking_object = area;
                            }
                            else if (pageOrColumnBreakBefore == ibex4.constants.BreakType.even_page)
                            {
                                this._breaking_object = area;
                                this._break_found = true;
                            }
                            else if (pageOrColumnBreakBefore == ibex4.constants.BreakType.odd_page)
                            {
                                this._breaking_object = area;
                                this._break_found = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
