/*
 * Resolves collapsed table borders for one table body. For each edge of each cell it gathers
 * candidate sides from the body, table, columns, rows, neighbouring cells and any header or
 * footer, picks one winner, and writes it onto the cell. When a cell sits across the edge, the
 * width is shared with it. collapse works in batches of up to thirty rows: setupArrays builds a
 * row-by-column grid of cells, then resolve walks that grid. Each resolve method clears and
 * refills the shared m_candidates list before resolveCell reads it, so these calls must not
 * interleave. Column zero takes the outer right border and the highest column takes the outer
 * left.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.utils.borderresolvers
{
    /// <summary>
    /// One instance serves one body and is called repeatedly as rows are laid out. The grid, row
    /// map and row counter carry over from one batch to the next.
    /// </summary>
    class CollapsedBorderResolverRTL : CollapsedBorderResolver
    {
        /// <summary>
        /// Rows handled per batch. The counter advances by one less than this, so each batch after
        /// the first starts on the last row of the previous one.
        /// </summary>
        const int SUBSET_SIZE = 30;
        RenderingContext _myrc;
        FOTable _table;
        /// <summary>
        /// Rows below this number are skipped by collapse. It is also the first key used when
        /// setupArrays stores the rows of a new batch in _rows_by_row_number_map.
        /// </summary>
        int _count_of_rows_already_resolved;
        ObjectWithAttributes _table_borders;
        ObjectWithAttributes _body_borders;
        FOTableBody _body;
        /// <summary>
        /// Used as an exclusive column bound (col_num &lt; max_cols), so it behaves as a column
        /// count, not as the index of the last column.
        /// </summary>
        int _highest_column_number_discovered;
        /// <summary>
        /// Compared with row_num + 1 to detect the last row of the body; with 45 rows, row 44 is
        /// the last.
        /// </summary>
        int _total_rows_in_current_body;
        ExtendedMap<int, ExtendedMap<int, FOTableCell>> _grid2 = new ExtendedMap<int, ExtendedMap<int, FOTableCell>>();
        ExtendedList<object> _borders_having_same_max_width = new ExtendedList<object>();
        /// <summary>
        /// Candidate sides for the edge being resolved. Each resolve method clears it, adds sides
        /// in its own order, then calls resolveCell, which reads it.
        /// </summary>
        ExtendedList<object> m_candidates = new ExtendedList<object>();
        ExtendedList<object> _bordersWithBestStyle = new ExtendedList<object>();
        /// <summary>
        /// Columns keyed by zero-based column number; a later column with the same number replaces
        /// an earlier one.
        /// </summary>
        ExtendedMap<int, FOTableColumn> _columns = new ExtendedMap<int, FOTableColumn>();
        /// <summary>
        /// Row number to a map of column number to cell. A cell spanning rows or columns is stored
        /// at every position it covers, so a position with no entry means nothing was placed there.
        /// </summary>
        ExtendedMap<int, ExtendedMap<int, FOTableCell>> _grid = new ExtendedMap<int, ExtendedMap<int, FOTableCell>>();
        /// <summary>
        /// Rows keyed by absolute row number within the body, filled per batch by setupArrays or
        /// replaced by setupArraysFor2RowsOnly.
        /// </summary>
        ExtendedMap<int, FOTableRow> _rows_by_row_number_map = new ExtendedMap<int, FOTableRow>();

        /// <summary>
        /// When a table parent is given, the table's traits are calculated before its highest
        /// column number and columns are read; the other constructor skips that step.
        /// </summary>
        public CollapsedBorderResolverRTL(RenderingContext rc, ObjectWithAttributes table_parent, FOTable table, FOTableBody body)
        {
            this._myrc = rc;
            this._table = table;
            this._body = body;
            if (table_parent != null)
            {
                _table.calcTraits();
            }
            _table_borders = _table;
            _highest_column_number_discovered = _table.getHighestColumnNumberDiscovered();

            _columns.Clear();

            if (_table != null)
            {
                // Columns are indexed by their corrected zero-based number so resolve methods can
                // look one up by grid column.
                ExtendedList<object> cols = _table.getColumns();
                if (!ExtendedList<object>.empty(cols))
                {
                    foreach (FOTableColumn the_column in cols)
                    {
                        int colnum = the_column.getCorrectColumnNumberZeroBased();
                        _columns[colnum] = the_column;
                    }
                }
            }

            _body_borders = _body;
            // The body's size is the total row count against which last-row and batch bounds are
            // checked.
            _total_rows_in_current_body = _body.size();
        }
        /// <summary>
        /// Same setup as the first constructor, but the table's traits must already be calculated,
        /// because calcTraits is not called here.
        /// </summary>
        public CollapsedBorderResolverRTL(RenderingContext rc, FOTable table, FOTableBody body)
        {
            this._myrc = rc;
            this._table = table;
            this._body = body;
            _table_borders = _table;
            _highest_column_number_discovered = _table.getHighestColumnNumberDiscovered();

            _columns.Clear();

            if (_table != null)
            {
                ExtendedList<object> cols = _table.getColumns();
                if (!ExtendedList<object>.empty(cols))
                {
                    foreach (FOTableColumn the_column in cols)
                    {
                        int colnum = the_column.getCorrectColumnNumberZeroBased();
                        _columns[colnum] = the_column;
                    }
                }
            }

            _body_borders = _body;
            _total_rows_in_current_body = _body.size();
        }
        /// <summary>
        /// Only calls that reach the counter do work. With a 45-row body: row 0 sets up and
        /// resolves rows 0–29, and the counter becomes 29. Rows 1–28 return at once. Row 29 then
        /// resolves rows 29–44 with the limit min(59, 45), and the counter becomes 58.
        /// </summary>
        public override void collapse(ExtendedList<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body)
        {
            FOTableRow row = (FOTableRow)rows.getAt(row_index);

            // Rows already covered by an earlier batch need nothing more.
            if (row_index < _count_of_rows_already_resolved)
            {
                return;
            }
            this.setupArrays(rows, row_index);
            this.resolve(rows, row_index, header, footer, is_first_body, is_last_body);

            // Advancing by 29, not 30, makes the next batch revisit this batch's last row. In the
            // first batch, row 29 cannot see row 30 because row_num + 1 < max_rows fails, so its
            // bottom edge is resolved again once the following row is in the grid.
            _count_of_rows_already_resolved += CollapsedBorderResolverRTL.SUBSET_SIZE - 1;

            _table.setBordersCollapsedToCells(true);
        }
        /// <summary>
        /// Adds an empty column map for each missing row key up to new_max_rows - 1. It takes the
        /// current count as the first new key, so it assumes keys 0 through count - 1 already
        /// exist.
        /// </summary>
        void expand_grid(int new_max_rows, int max_cols)
        {
            int count_existing = _grid.size();

            if (count_existing < new_max_rows)
            {
                for (int k = _grid.size(); k < new_max_rows; k++)
                {
                    _grid[k] = new ExtendedMap<int, FOTableCell>();
                }
            }
        }
        /// <summary>
        /// Stores the batch's rows under absolute row numbers, calculates row and cell traits, and
        /// places every cell in the grid at each row and column it covers. It also records each
        /// cell's first and last row for resolve.
        /// </summary>
        void setupArrays(ExtendedList<FOTableRow> rows, int row_index)
        {
            _body.setBordersCollapsedToCells(true);

            int maximum_column = _highest_column_number_discovered;

            // Exclusive row limit for this batch: the end of the batch or the end of the body,
            // whichever comes first. Rowspans can raise it below.
            int maximum_row_to_use = Math.Min(
                _count_of_rows_already_resolved + CollapsedBorderResolverRTL.SUBSET_SIZE
                , _body.size());

            int rk = row_index;
            int count = 0;
            // Up to thirty rows from row_index are stored, keyed from the counter. This only lines
            // up with row_index because collapse calls this when the two are equal.
            while ((rk < rows.size()) && count < CollapsedBorderResolverRTL.SUBSET_SIZE)
            {
                FOTableRow row = (FOTableRow)rows.getAt(rk);
                _rows_by_row_number_map.setObject(_count_of_rows_already_resolved + count, row);
                row.calcTraits();
                ++rk;
                ++count;
            }
            expand_grid(maximum_row_to_use, maximum_column);

            int max_to_use_in_xml = maximum_row_to_use;
            // Rows with no stored entry, for example past the end of the rows list, are skipped.
            for (int idx = row_index; idx < max_to_use_in_xml; idx++)
            {
                FOTableRow row = ((FOTableRow)_rows_by_row_number_map.getObject(idx));
                if (row == null)
                {
                    // No row stored for this index
                    continue;
                }
                // Table of the cells using content column numbers.
                foreach (FOTableCell cell in row)
                {
                    cell.calcTraits();
                    int column_lowest = cell.getColumnNumberLowestZeroBased();
                    int column_highest = cell.getColumnNumberHighestZeroBased();
                    int num_rows_spanned = cell.getRowspan();

                    // A cell's rowspan may run past the rows known so far; grow the grid to fit it.
                    int used_last_row_of_cell = idx + num_rows_spanned - 1;

                    // Make sure there are enough rows to accommodate the maximum before the loop.
                    if (used_last_row_of_cell >= maximum_row_to_use)
                    {
                        // Raising the limit also widens the range for the rows still to come in
                        // this loop, since it is the same variable.
                        expand_grid(used_last_row_of_cell + 1, maximum_column);
                        maximum_row_to_use = used_last_row_of_cell + 1;
                    }
                    // resolve reads these back to decide where a spanned cell's bottom edge lies
                    // and where its right edge is first handled.
                    cell.setRowNumberOfFirstRow(idx);
                    cell.setRowNumberOfLastRow(idx + cell.getRowspan() - 1);

                    // Go down the spanned rows and across the spanned columns, pointing each grid
                    // position at this cell.
                    for (int k = idx; k <= used_last_row_of_cell; k++)
                    {
                        if (k >= maximum_row_to_use)
                        {
                            break;
                        }

                        for (int javaColIndex = column_lowest; javaColIndex <= column_highest; javaColIndex++)
                        {
                            // Positions at or beyond the discovered column count are not stored.
                            if (javaColIndex >= maximum_column)
                            {
                                break;
                            }
                            // Insert is true here, but a row key missing from the grid still
                            // yields null, so expand_grid above must already have covered row k.
                            ExtendedMap<int, FOTableCell> cells_for_this_one_row = getGridCellsForRow(k, true);
                            cells_for_this_one_row.setObject(javaColIndex, cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for negative rows and for rows never added by expand_grid, whatever insert
        /// says. Insert only replaces a null map stored under an existing key.
        /// </summary>
        ExtendedMap<int, FOTableCell> getGridCellsForRow(int row_covered, bool insert)
        {
            if (row_covered < 0)
                return null;
            if (!_grid.ContainsKey(row_covered))
                return null;
            ExtendedMap<int, FOTableCell> cell_map_for_row_covered = _grid[row_covered];
            if (cell_map_for_row_covered == null)
            {
                if (!insert)
                {
                    return null;
                }
                else
                {
                    cell_map_for_row_covered = new ExtendedMap<int, FOTableCell>();
                    _grid[row_covered] = cell_map_for_row_covered;
                }
            }
            return cell_map_for_row_covered;
        }

        /// <summary>
        /// Walks each grid position of the batch and decides which sides to resolve there. The top
        /// edge is resolved when nothing is above and the bottom edge at the cell's last row. The
        /// right edge is resolved at the cell's first row when nothing is in the lower column, and
        /// the left edge at the cell's highest column.
        /// </summary>
        void resolve(ExtendedList<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body)
        {
            int max_cols = _highest_column_number_discovered;

            // Same limit as setupArrays computes before any rowspan growth, so rows added only for
            // a rowspan are not walked here.
            int max_rows = Math.Min(
                    _count_of_rows_already_resolved + CollapsedBorderResolverRTL.SUBSET_SIZE
                , _body.size());

            for (int row_num = row_index; row_num < max_rows; row_num++)
            {
                ExtendedMap<int, FOTableCell> cell_map_for_this_row = getGridCellsForRow(row_num, false);
                // The value does not depend on the row, so every row of the batch gets the same
                // answer; it reaches resolveBottomBorder as table_border_is_repeated.
                bool header_or_footer_attribute_is_repeated = true;
                // Repeat the table's bottom border if retain-after is set, this is the trailing part,
                // or the table has not been split.
                if (_table.getRetainAfterBorderOnSplit() || _table.getIsTrailingPart()
                    || !_table.getHasBeenSplit())
                {
                    header_or_footer_attribute_is_repeated = true;
                }
                else
                {
                    header_or_footer_attribute_is_repeated = false;
                }

                FOTableRow row = (FOTableRow)_rows_by_row_number_map.getObject(row_num);
                bool is_first_row_in_body = (row_num == 0);
                bool is_last_row_in_body = (row_num + 1 == _total_rows_in_current_body);
                // The row must be present in the map for every row number walked, because it is
                // used without a null check.
                row.setBordersCollapsedToCells(true);

                ObjectWithAttributes row_borders = row;
                for (int col_num = 0; col_num < max_cols; col_num++)
                {
                    // A cell spanning several columns is met once per column it covers; the side
                    // checks below decide which of those positions do work.
                    FOTableCell cell = (FOTableCell)cell_map_for_this_row.getObject(col_num);
                    // A null cell value means the cell is spanned from another one.
                    if (cell == null)
                    {
                        continue;
                    }
                    ObjectWithAttributes cell_borders = cell;


                    // ===========================================================
                    bool do_resolve_for_top = false;
                    bool is_first_row_of_borderable_element = false;
                    if (row_num == 0)
                    {
                        // First item in beginning
                        is_first_row_of_borderable_element = true;
                        do_resolve_for_top = true;
                    }
                    else
                    {
                        // The top border is resolved only where the cell starts.
                        ExtendedMap<int, FOTableCell> cell_map_for_prev_row = getGridCellsForRow(row_num - 1, false);
                        if (cell_map_for_this_row == null)
                        {
                            is_first_row_of_borderable_element = true;
                        }
                        else
                        {
                            if (cell_map_for_prev_row.getObject(col_num) == null)
                            {
                                is_first_row_of_borderable_element = true;
                            }
                        }
                        if (is_first_row_of_borderable_element)
                        {
                            do_resolve_for_top = true;
                        }
                    }
                    if (do_resolve_for_top)
                    {
                        resolveTopBorder(cell, is_first_body, is_first_row_of_borderable_element
                                , row_borders, cell_borders, header, col_num);
                    }
                    // ===========================================================
                    bool is_last_row_of_borderable_element = false;
                    int row_span = cell.getRowspan();
                    // A rowspan cell reaches its bottom only at the last row recorded in
                    // setupArrays. A cell on rows 5–7 is bottom-resolved at row 7, once for each
                    // column it spans.
                    if (row_span == 1)
                    {
                        is_last_row_of_borderable_element = true;
                    }
                    else
                    {
                        if (row_num == cell.getRowNumberOfLastRow())
                        {
                            is_last_row_of_borderable_element = true;
                        }
                    }
                    if (is_last_row_of_borderable_element)
                    {
                        resolveBottomBorder(cell, is_last_row_in_body, is_last_body, row_num, col_num, row_borders, cell_borders, footer
                            , max_rows, header_or_footer_attribute_is_repeated);
                    }
                    // ===========================================================
                    bool do_resolve_for_prev = false;
                    // Interior vertical edges are written by resolveLeft of the cell in the next
                    // lower column, which also sets this cell's right side. So this pass runs only
                    // at column 0, the outer right edge, or beside an empty position.
                    if (row_num == cell.getRowNumberOfFirstRow())
                    {
                        if (col_num == 0)
                        {
                            do_resolve_for_prev = true;
                        }
                        else
                        {
                            if (cell_map_for_this_row.getObject(col_num - 1) == null)
                            {
                                do_resolve_for_prev = true;
                            }
                        }
                    }
                    if (do_resolve_for_prev)
                    {
                        resolveRightBorder(cell, (int)row_num, col_num, row_borders, cell_borders, max_rows, max_cols, row, cell_map_for_this_row);
                    }
                    // ===========================================================
                    if (cell.getColumnNumberHighestZeroBased() == col_num)
                    {
                        resolveLeft(cell, (int)row_num, col_num, row_borders, cell_borders, max_rows, max_cols, cell_map_for_this_row);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the cell's own attributes as a cell-sourced side for the requested edge; any other
        /// value falls back to left.
        /// </summary>
        SideRTL getCellBorderForRotatedCell(border_side required, ObjectWithAttributes cell_borders)
        {
            switch (required)
            {
                case border_side.top:
                    return new SideRTL(cell_borders, border_side.top, border_collapsed_from.cell);
                case border_side.bottom:
                    return new SideRTL(cell_borders, border_side.bottom, border_collapsed_from.cell);
                case border_side.left:
                    return new SideRTL(cell_borders, border_side.left, border_collapsed_from.cell);
                case border_side.right:
                    return new SideRTL(cell_borders, border_side.right, border_collapsed_from.cell);
                default:
                    return new SideRTL(cell_borders, border_side.left, border_collapsed_from.cell);
            }
        }
        /// <summary>
        /// The column offset is passed on only for top and bottom, which can vary along a cell
        /// spanning several columns; left and right ignore it.
        /// </summary>
        SideRTL getCellBorderForRotatedCell(border_side required, ObjectWithAttributes cell_borders, int column_offset)
        {
            switch (required)
            {
                case border_side.top:
                    return new SideRTL(cell_borders, border_side.top, border_collapsed_from.cell, column_offset);
                case border_side.bottom:
                    return new SideRTL(cell_borders, border_side.bottom, border_collapsed_from.cell, column_offset);
                case border_side.left:
                    return new SideRTL(cell_borders, border_side.left, border_collapsed_from.cell);
                case border_side.right:
                    return new SideRTL(cell_borders, border_side.right, border_collapsed_from.cell);
                default:
                    return new SideRTL(cell_borders, border_side.left, border_collapsed_from.cell);
            }
        }

        /// <summary>
        /// Candidates in order: body top; the table top, only on the first row of the first body
        /// and when allowed; the column top on the first body; the header's bottom; the row top;
        /// and the cell top. No adjacent cell is passed, so only this cell receives the winner, at
        /// full width.
        /// </summary>
        void resolveTopBorder(FOTableCell cell
            , bool is_first_body, bool is_first_row
            , ObjectWithAttributes // RowBorders
            row_borders
            , ObjectWithAttributes cell_borders
            , ObjectWithAttributes header_borders
            , int colNum)
        {
            m_candidates.clear();

            addSideIfNotNone_TopOrBottom(new SideRTL(_body_borders, border_side.top
                , border_collapsed_from.body));

            if (is_first_body)
            {
                // The table's top border competes only when the table has no top padding.
                if (_table_borders.padding_top == 0)
                {
                    bool use_table_top_border = true;
                    // Do not use top table border if the table is part of a horizontal split.
                    if (_table.getHasBeenSplit())
                    {
                        // In a split table, a part other than the leading one drops the table's
                        // top border unless retain-before is set.
                        if (!_table.getIsLeadingPart() && !_table.getRetainBeforeBorderOnSplit())
                        {
                            use_table_top_border = false;
                        }
                    }
                    // When the table has a header for border collapse, the table's top edge
                    // belongs to the header, so ordinary bodies leave it out.
                    if (!(_body is FOTableHeader) && _table.getHeaderForBorderCollapse() != null)
                    {
                        use_table_top_border = false;
                    }
                    if (_body is FOTableFooter)
                    {
                        use_table_top_border = false;
                    }
                    if (use_table_top_border && is_first_row)
                    {
                        addSideIfNotNone_TopOrBottom(new SideRTL(_table_borders, border_side.top
                            , border_collapsed_from.table));
                    }
                }

                if (_columns != null)
                {
                    FOTableColumn the_column = (FOTableColumn)_columns.getObject(colNum);
                    if (the_column != null)
                    {
                        addSideIfNotNone_TopOrBottom(new SideRTL(the_column, border_side.top, border_collapsed_from.column));
                    }
                }
            }

            if (header_borders != null)
            {
                // The header's bottom side is entered as a row-sourced candidate, so it ranks with
                // rows in the precedence tie-break.
                addSideIfNotNone_TopOrBottom(new SideRTL(header_borders, border_side.bottom, border_collapsed_from.row));
            }

            // A row's top border competes only when the row has no top padding; the same rule is
            // used for rows on the other sides.
            if (row_borders.padding_top == 0)
            {
                addSideIfNotNone_TopOrBottom(new SideRTL(row_borders, border_side.top, border_collapsed_from.row));
            }

            addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.top, cell_borders));

            resolveCell(cell, border_side.top, null, colNum);
        }

        /// <summary>
        /// Resolves only the bottom edge of each cell of one row, treated as the last row of the
        /// last body. With row_num 0 and max_rows 0 the next-row check fails, so no following row
        /// or cell takes part and each cell gets the full width.
        /// </summary>
        public void resolveAfterBorderOnly(FOTableRow row, FOTableFooter footer, bool table_border_is_repeated
            , bool rtl)
        {
            if (row.empty())
            {
                return;
            }
            foreach (FOTableCell the_cell in row)
            {
                for (int col = the_cell.getColumnNumberLowestZeroBased(); col <= the_cell.getColumnNumberHighestZeroBased(); col++)
                {
                    // Called once per column the cell spans, so each column offset of a wide cell
                    // gets its own bottom segment.
                    resolveBottomBorder(the_cell, is_last_row_in_body: true, is_last_body: true
                                        , row_num: 0
                                        , col_num: col
                                        , row_borders: row
                                        , cell_borders: the_cell
                                        , footer_borders: footer
                                        , max_rows: 0
                                        , table_border_is_repeated: table_border_is_repeated);
                    // The cell's block-progression dimension is recomputed through the rendering
                    // context after each column's border is written.
                    the_cell.recalculateOwnBlockProgressionDimension(_myrc);
                }
            }
        }

        /// <summary>
        /// Top-edge counterpart of resolveAfterBorderOnly. Passing first body and first row lets
        /// the table's top border compete, subject to the split, header and footer rules in
        /// resolveTopBorder.
        /// </summary>
        public void resolveBeforeBorderOnly(FOTableRow row, FOTableHeader header, bool table_border_is_repeated
            , bool rtl)
        {
            if (row.empty())
            {
                return;
            }
            foreach (FOTableCell the_cell in row)
            {
                for (int col = the_cell.getColumnNumberLowestZeroBased(); col <= the_cell.getColumnNumberHighestZeroBased(); col++)
                {
                    resolveTopBorder(the_cell, is_first_body: true, is_first_row: true
                                        , row_borders: row
                                        , cell_borders: the_cell
                                        , header_borders: header
                                        , colNum: col);
                    the_cell.recalculateOwnBlockProgressionDimension(_myrc);
                }
            }
        }

        /// <summary>
        /// Candidates in order: on the body's last row, the body bottom, the table bottom if
        /// allowed and the column bottom; then the row bottom, the cell bottom, and the next row's
        /// top. The next row's cell at this column adds its top, and is passed as the adjacent cell
        /// so both share the edge.
        /// </summary>
        void resolveBottomBorder(FOTableCell cell, bool is_last_row_in_body, bool is_last_body
            , int row_num, int col_num
            , ObjectWithAttributes // RowBorders
                       row_borders
            , ObjectWithAttributes cell_borders
            , ObjectWithAttributes footer_borders
            , int max_rows
            , bool table_border_is_repeated)
        {
            m_candidates.clear();

            if (is_last_row_in_body)
            {
                addSideIfNotNone_TopOrBottom(new SideRTL(_body_borders, border_side.bottom
                                        , border_collapsed_from.body));
                // The table's bottom needs all of: last body, a repeated table border, no bottom
                // padding, no footer or the body itself a footer, and a body that is not a header.
                if (is_last_body)
                {
                    if (table_border_is_repeated)
                    {
                        if (_table_borders.padding_bottom == 0)
                        {
                            if (footer_borders == null || _body is FOTableFooter)
                            {
                                if (!(_body is FOTableHeader))
                                {
                                    addSideIfNotNone_TopOrBottom(new SideRTL(_table_borders, border_side.bottom, border_collapsed_from.table));
                                }
                            }
                        }
                    }
                }
                if (_columns != null && _columns.size() > 0)
                {
                    FOTableColumn the_column = (FOTableColumn)_columns.getObject(col_num);
                    if (the_column != null)
                    {
                        addSideIfNotNone_TopOrBottom(new SideRTL(the_column, border_side.bottom, border_collapsed_from.column));
                    }
                }
            }

            if (row_borders.padding_bottom == 0)
            {
                addSideIfNotNone_TopOrBottom(new SideRTL(row_borders, border_side.bottom, border_collapsed_from.row));
            }

            // The cell's bottom competes unless the cell is the leading part of a split without
            // retain-after; unsplit cells and trailing parts always add it.
            if (!cell.getHasBeenSplit())
            {
                addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
            }
            else if (!cell.getIsLeadingPart())
            {
                addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
            }
            else if (cell.getRetainAfterBorderOnSplit())
            {
                addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
            }

            FOTableCell nextCell = null;
            // The row after this one is consulted only when it lies within the limit. The last row
            // of a batch is therefore resolved again by the next batch (see collapse).
            if (row_num + 1 < max_rows)
            {
                FOTableRow nextRow = (FOTableRow)_rows_by_row_number_map.getObject(row_num + 1);
                if (nextRow != null)
                {
                    addSideIfNotNone_TopOrBottom(new SideRTL(nextRow, border_side.top
                                            , border_collapsed_from.row));
                    ExtendedMap<int, FOTableCell> cell_map_for_row_plus_one = getGridCellsForRow(row_num + 1, false);
                    if (cell_map_for_row_plus_one != null)
                    {
                        nextCell = (FOTableCell)cell_map_for_row_plus_one.getObject(col_num);
                        if (nextCell != null)
                        {
                            // Example: the next cell spans columns 2–4 and col_num is 3, so its
                            // top is read at offset 1 within that cell.
                            int col_offset = col_num - nextCell.getColumnNumberLowestZeroBased();
                            addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.top, nextCell, col_offset));
                        }
                    }
                }
            }

            resolveCell(cell, border_side.bottom, nextCell, col_num);
        }
        /// <summary>
        /// Same as resolveBottomBorder, except that the upper body's bottom and the lower body's
        /// top are entered first as body-sourced candidates. The two bodies' borders therefore
        /// compete at the seam between the parts.
        /// </summary>
        void resolve_bottom_border_merging_two_parts(FOTableBody upper_body, FOTableBody lower_body
            , FOTableCell cell, bool is_last_row_in_body, bool is_last_body
            , int row_num, int col_num
            , ObjectWithAttributes // RowBorders
            row_borders
            , ObjectWithAttributes cell_borders
            , ObjectWithAttributes footer_borders
            , int max_rows
            , bool table_border_is_repeated, bool rtl)
        {
            m_candidates.clear();

            if (upper_body != null)
            {
                addSideIfNotNone_TopOrBottom(new SideRTL(upper_body, border_side.bottom
                                        , border_collapsed_from.body));
            }
            if (lower_body != null)
            {
                addSideIfNotNone_TopOrBottom(new SideRTL(lower_body, border_side.top
                                        , border_collapsed_from.body));
            }

            if (is_last_row_in_body)
            {
                addSideIfNotNone_TopOrBottom(new SideRTL(_body_borders, border_side.bottom
                                        , border_collapsed_from.body));
                if (is_last_body)
                {
                    if (table_border_is_repeated)
                    {
                        if (_table_borders.padding_bottom == 0)
                        {
                            if (footer_borders == null || _body is FOTableFooter)
                            {
                                if (!(_body is FOTableHeader))
                                {
                                    addSideIfNotNone_TopOrBottom(new SideRTL(_table_borders, border_side.bottom, border_collapsed_from.table));
                                }
                            }
                        }
                    }
                }
                if (_columns != null && _columns.size() > 0)
                {
                    FOTableColumn the_column = (FOTableColumn)_columns.getObject(col_num);
                    if (the_column != null)
                    {
                        addSideIfNotNone_TopOrBottom(new SideRTL(the_column, border_side.bottom, border_collapsed_from.column));
                    }
                }
            }

            if (row_borders.padding_bottom == 0)
            {
                addSideIfNotNone_TopOrBottom(new SideRTL(row_borders, border_side.bottom, border_collapsed_from.row));
            }

            if (!cell.getHasBeenSplit())
            {
                addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
            }
            else if (!cell.getIsLeadingPart())
            {
                // Both adders filter the same way, so using the left-or-right one here gives the
                // same candidate list.
                addSideIfNotNone_LeftOrRight(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
            }
            else if (cell.getRetainAfterBorderOnSplit())
            {
                addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
            }

            FOTableCell nextCell = null;
            if (row_num + 1 < max_rows)
            {
                FOTableRow nextRow = (FOTableRow)_rows_by_row_number_map.getObject(row_num + 1);
                if (nextRow != null)
                {
                    addSideIfNotNone_TopOrBottom(new SideRTL(nextRow, border_side.top
                                            , border_collapsed_from.row));
                    ExtendedMap<int, FOTableCell> cell_map_for_row_plus_one = getGridCellsForRow(row_num + 1, false);
                    if (cell_map_for_row_plus_one != null)
                    {
                        nextCell = (FOTableCell)cell_map_for_row_plus_one.getObject(col_num);
                        if (nextCell != null)
                        {
                            int col_offset = col_num - nextCell.getColumnNumberLowestZeroBased();
                            addSideIfNotNone_TopOrBottom(getCellBorderForRotatedCell(border_side.top, nextCell, col_offset));
                        }
                    }
                }
            }

            resolveCell(cell, border_side.bottom, nextCell, col_num);
        }
        /// <summary>
        /// Drops null sides and sides whose style is none. Hidden sides are kept, because
        /// resolveCell lets a hidden one override all others.
        /// </summary>
        void addSideIfNotNone_TopOrBottom(SideRTL side)
        {
            if (side == null || side.getIsNone())
            {
                return;
            }
            m_candidates.push_back(side);
        }
        void addSideIfNotNone_LeftOrRight(SideRTL side)
        {
            if (side == null || side.getIsNone())
            {
                return;
            }
            m_candidates.push_back(side);
        }

        /// <summary>
        /// With an adjacent cell, each side gets half the width by integer division; a width of 4
        /// gives 2 to each. The current cell's offset is the column position inside it. The
        /// adjacent cell receives the opposite side.
        /// </summary>
        void setBorderOnTwoAdjacentCells(FOTableCell main_cell, FOTableCell adjacent_cell
                   , SideRTL detail, border_side side, int width, int col_num)
        {
            if (adjacent_cell != null)
            {
                width /= 2;
            }

            int col_minus = col_num - main_cell.getColumnNumberLowestZeroBased();
            // First apply the border on the current cell
            setBorderOnOneCell(main_cell, detail, side, width, col_minus);

            // If there is an adjacent cell, apply a portion of the border on the adjacent cell.
            if (adjacent_cell != null)
            {
                int offset = 0;
                switch (side)
                {
                    case border_side.right:
                        // For a right edge, the adjacent cell's offset is its highest column
                        // number, not a position relative to its lowest column.
                        offset = adjacent_cell.getColumnNumberHighestZeroBased();
                        setBorderOnOneCell(adjacent_cell, detail, border_side.left, width, offset);
                        break;
                    case border_side.left:
                        offset = 0;
                        setBorderOnOneCell(adjacent_cell, detail, border_side.right, width, offset);
                        break;
                    case border_side.top:
                        // Top and bottom offsets are relative to the adjacent cell's lowest
                        // column, so the segment under col_num is marked inside a wider neighbour.
                        offset = col_num - adjacent_cell.getColumnNumberLowestZeroBased();
                        setBorderOnOneCell(adjacent_cell, detail, border_side.bottom, width, offset);
                        break;
                    case border_side.bottom:
                        offset = col_num - adjacent_cell.getColumnNumberLowestZeroBased();
                        setBorderOnOneCell(adjacent_cell, detail, border_side.top, width, offset);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the chosen style and color with the given width at the offset; the final argument
        /// is true for every side.
        /// </summary>
        void setBorderOnOneCell(FOTableCell cell, SideRTL detail, border_side side, int width, int offset)
        {
            switch (side)
            {
                case border_side.top:
                    cell.setBorder(border_side.top, detail.style, width, detail.color, offset, true);
                    break;
                case border_side.left:
                    cell.setBorder(border_side.left, detail.style, width, detail.color, offset, true);
                    break;
                case border_side.right:
                    cell.setBorder(border_side.right, detail.style, width, detail.color, offset, true);
                    break;
                case border_side.bottom:
                    cell.setBorder(border_side.bottom, detail.style, width, detail.color, offset, true);
                    break;
            }
        }
        /// <summary>
        /// Picks the winning candidate. A hidden one met first wins at width 0 at once. Otherwise
        /// the widest wins, then the higher style enum value. Equal width and style go to
        /// precedence cell, row, column, body, table. Example: a 3-unit dotted column side beats a
        /// 2-unit double cell side on width.
        /// </summary>
        void resolveCell(FOTableCell cell, border_side side, FOTableCell adjacent_cell, int col_num)
        {
            // Just in case, don't merge the cells
            if (cell == adjacent_cell)
            {
                adjacent_cell = null;
            }
            int maxWidth = -1;
            _borders_having_same_max_width.clear();
            border_style max_style = border_style.none;
            foreach (SideRTL d in m_candidates)
            {
                if (d.getIsNone())
                {
                    continue;
                }
                if (d.getIsHidden())
                {

                    // Hidden stops the search: later candidates, even wider ones, are never looked
                    // at.
                    setBorderOnTwoAdjacentCells(cell, adjacent_cell, d, side, 0, col_num);
                    return;
                }
                // A wider side restarts the list. An equal width with a higher style also restarts
                // it. An equal width with the same style is appended. So every entry kept shares
                // the widest width and max_style.
                if (_borders_having_same_max_width.Count == 0 || d.width_uncollapsed > maxWidth)
                {
                    maxWidth = d.width_uncollapsed;
                    _borders_having_same_max_width.clear();
                    _borders_having_same_max_width.push_back(d);
                    max_style = d.style;
                }
                else if (d.width_uncollapsed == maxWidth)
                {
                    if ((int)d.style > (int)max_style)
                    {
                        _borders_having_same_max_width.clear();
                        _borders_having_same_max_width.push_back(d);
                        max_style = d.style;
                    }
                    else if (d.style == max_style)
                    {
                        _borders_having_same_max_width.push_back(d);
                    }
                }
            }
            if (_borders_having_same_max_width.Count == 0)
            {
                // With no usable candidate, a default side is written with width 0, which still
                // marks the edge on the cell.
                SideRTL none = new SideRTL();
                setBorderOnTwoAdjacentCells(cell, adjacent_cell, none, side, 0, col_num);
                return;
            }
            else if (_borders_having_same_max_width.Count == 1)
            {
                SideRTL only = (SideRTL)_borders_having_same_max_width[0];
                setBorderOnTwoAdjacentCells(cell, adjacent_cell, only, side, only.width_uncollapsed, col_num);
            }
            else
            {
                // Every entry in the list already has max_style, so this filter keeps them all;
                // only its count picks the branch below.
                _bordersWithBestStyle.clear();
                foreach (SideRTL d in _borders_having_same_max_width)
                {
                    if (d.style == max_style)
                    {
                        _bordersWithBestStyle.push_back(d);
                    }
                }
                if (_bordersWithBestStyle.Count == 0)
                    return;
                if (_bordersWithBestStyle.Count == 1)
                {
                    SideRTL only = (SideRTL)_bordersWithBestStyle[0];
                    setBorderOnTwoAdjacentCells(cell, adjacent_cell, only, side, only.width_uncollapsed, col_num);
                }
                else
                {
                    // More than one candidate is with the best (widest) width and style
                    bool found = false;
                    // For the best source present, the first matching candidate in list order
                    // wins. Example: a cell side and a row side, both 2 units and solid, go to the
                    // cell.
                    foreach (border_collapsed_from prec_source in _sourcePrecedence)
                    {
                        foreach (SideRTL d in _borders_having_same_max_width)
                        {
                            if (d.from == prec_source)
                            {
                                setBorderOnTwoAdjacentCells(cell, adjacent_cell, d, side, d.width_uncollapsed, col_num);
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Tie-break order for sides of equal width and style, from highest to lowest.
        /// </summary>
        static border_collapsed_from[] _sourcePrecedence = new border_collapsed_from[]{
            border_collapsed_from.cell
            ,	border_collapsed_from.row
            ,	border_collapsed_from.column
            ,	border_collapsed_from.body
            ,	border_collapsed_from.table
        };


        /// <summary>
        /// Builds a two-row grid: row 0 from the upper cells and row 1 from the lower cells, each
        /// stored once per column it covers below the column count. Rowspans are not followed. The
        /// row map is replaced, but expand_grid only adds missing rows, so existing entries in rows
        /// 0 and 1 stay unless a new cell overwrites them.
        /// </summary>
        int setupArraysFor2RowsOnly(FOTableRow header_last, FOTableRow body_first
            , ExtendedList<FOTableCell> upper_cells
            , ExtendedList<FOTableCell> lower_cells)
        {
            // The column count is the larger of the two rows' highest column numbers including
            // colspan. Below 1 nothing is built, and the callers return at once.
            int columns = Math.Max(header_last.getHighestColumnNumberIncludingColspan()
                         , body_first.getHighestColumnNumberIncludingColspan());
            if (columns < 1)
            {
                return columns;
            }
            int rows = 2;

            _rows_by_row_number_map = new ExtendedMap<int, FOTableRow>();
            _rows_by_row_number_map.setObject(0, header_last);
            _rows_by_row_number_map.setObject(1, body_first);
            // Allocate enough space.
            expand_grid(rows, columns);
            {

                foreach (object cll in upper_cells)
                {
                    FOTableCell cell = (FOTableCell)cll;
                    int column_lowest = cell.getColumnNumberLowestZeroBased();
                    int column_highest = cell.getColumnNumberHighestZeroBased();
                    // k stays 0 for the whole loop, so every upper cell goes into grid row 0.
                    for (int k = 0, j = column_lowest; j <= column_highest; j++)
                    {
                        if (j >= columns)
                        {
                            break;
                        }
                        ExtendedMap<int, FOTableCell> cells_for_this_one_row = getGridCellsForRow(k, true);
                        if (cells_for_this_one_row != null)
                        {
                            cells_for_this_one_row.setObject(j, cell);
                        }
                    }
                }
                foreach (object cll in lower_cells)
                {
                    FOTableCell cell = (FOTableCell)cll;
                    int column_lowest = cell.getColumnNumberLowestZeroBased();
                    int column_highest = cell.getColumnNumberHighestZeroBased();
                    int rowspan = cell.getRowspan();
                    // k stays 1, so every lower cell goes into grid row 1.
                    for (int k = 1, j = column_lowest; j <= column_highest; j++)
                    {
                        if (j >= columns)
                        {
                            break;
                        }
                        ExtendedMap<int, FOTableCell> cells_for_this_one_row = getGridCellsForRow(k, true);
                        cells_for_this_one_row.setObject(j, cell);
                    }
                }
            }
            return columns;
        }
        /// <summary>
        /// Resolves only the edge between the header's last row and the body's first row. Each
        /// upper cell's bottom is resolved with is_last_row_in_body false, so body, table and
        /// column sides do not compete. max_rows is 2, so the lower row and its cell take part and
        /// share the width.
        /// </summary>
        public void collapse(FOTableRow header_last, FOTableRow body_first
            , ExtendedList<FOTableCell> upper_cells
            , ExtendedList<FOTableCell> lower_cells,
             bool lower_is_last_body, bool rtl)
        {
            int columns = setupArraysFor2RowsOnly(header_last, body_first, upper_cells, lower_cells);
            if (columns < 1)
            {
                return;
            }

            // Resolve the borders for the last row of the header only, for this particular call.

            int row_num = 0;
            ExtendedMap<int, FOTableCell> cell_map_for_this_one_row = getGridCellsForRow(row_num, false);
            FOTableRow row = (FOTableRow)_rows_by_row_number_map.getObject(row_num);
            ObjectWithAttributes row_borders = row;
            for (int col_num = 0; col_num < columns; col_num++)
            {
                FOTableCell cell = (FOTableCell)cell_map_for_this_one_row.getObject(col_num);
                // A null cell value means the cell is spanned from another one.
                if (cell == null)
                {
                    continue;
                }
                ObjectWithAttributes cell_borders = cell;


                // Bottom border resolving code



                // ============================================================
                bool is_last_row_in_body = false;
                // With no footer and the table-border flag false, the table's bottom border cannot
                // be a candidate even if lower_is_last_body is true.
                resolveBottomBorder(cell, is_last_row_in_body, lower_is_last_body, row_num, col_num, row_borders, cell_borders, null
                    , 2, false);
            }
        }
        /// <summary>
        /// Seam between two parts of a table, such as the pieces of a split. It works like the
        /// two-row collapse, but each upper cell's bottom also competes with the upper body's
        /// bottom and the lower body's top.
        /// </summary>
        public void collapse_merging_two_parts(FOTableBody upper_body, FOTableBody lower_body
            , FOTableRow upper_body_last_row, FOTableRow lower_body_first_row
            , ExtendedList<FOTableCell> upper_cells
            , ExtendedList<FOTableCell> lower_cells,
             bool lower_is_last_body, bool rtl)
        {
            int columns = setupArraysFor2RowsOnly(upper_body_last_row, lower_body_first_row, upper_cells, lower_cells);
            if (columns < 1)
            {
                return;
            }

            // Resolve the borders for the last row of the upper part only, for this particular call.

            int row_num = 0;
            ExtendedMap<int, FOTableCell> cell_map_for_this_one_row = getGridCellsForRow(row_num, false);
            FOTableRow row = (FOTableRow)_rows_by_row_number_map.getObject(row_num);
            ObjectWithAttributes row_borders = row;
            for (int col_num = 0; col_num < columns; col_num++)
            {
                FOTableCell cell = (FOTableCell)cell_map_for_this_one_row.getObject(col_num);
                // A null cell value means the cell is spanned from another one.
                if (cell == null)
                {
                    continue;
                }
                ObjectWithAttributes cell_borders = cell;


                // Bottom border resolving code



                // ============================================================
                bool is_last_row_in_body = false;
                resolve_bottom_border_merging_two_parts(upper_body, lower_body
                    , cell, is_last_row_in_body, lower_is_last_body, row_num, col_num, row_borders, cell_borders, null
                    , 2, false, rtl);
            }
        }

        /// <summary>
        /// Resolves the edge from this cell toward column col_num + 1. Cells reaching the last
        /// column add the body's, table's and row's left sides, as this is the outer edge. The
        /// column's and this cell's left sides follow, then the next cell's right side, and that
        /// next cell shares the width.
        /// </summary>
        public void resolveLeft(FOTableCell cell, int row_num, int col_num
            , ObjectWithAttributes row_borders
            , ObjectWithAttributes cell_borders
            , int max_rows, int max_cols
            , ExtendedMap<int, FOTableCell> cell_map_for_row)
        {
            m_candidates.clear();

            // Example: with 4 columns a cell covering columns 2–3 reaches the outer edge, since 3
            // + 1 == 4.
            if (cell.getColumnNumberHighestZeroBased() + 1 == max_cols)
            {
                addSideIfNotNone_LeftOrRight(new SideRTL(_body_borders, border_side.left, border_collapsed_from.body));

                if (_table_borders.padding_left == 0)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(_table_borders, border_side.left, border_collapsed_from.table));
                }

                if (row_borders.padding_left == 0)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(row_borders, border_side.left, border_collapsed_from.row));
                }
            }

            if (_columns != null && !_columns.empty())
            {
                FOTableColumn the_column = (FOTableColumn)_columns.getObject(col_num);
                if (the_column != null)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(the_column, border_side.left, border_collapsed_from.column));
                }
            }

            addSideIfNotNone_LeftOrRight(getCellBorderForRotatedCell(border_side.left, cell_borders));


            FOTableCell adjacentCell = null;
            if (col_num + 1 < max_cols)
            {
                adjacentCell = (FOTableCell)cell_map_for_row.getObject(col_num + 1);
                // The same cell sits in the next column when it spans it, so there is no edge to
                // share there.
                if (cell == adjacentCell)
                {
                    adjacentCell = null;
                }
                if (adjacentCell != null)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(adjacentCell, border_side.right, border_collapsed_from.cell));
                }
            }

            resolveCell(cell, border_side.left, adjacentCell, col_num);
        }

        /// <summary>
        /// Resolves this cell's right side: the edge toward column col_num - 1, or the outer right
        /// edge at column 0. The column's right side, the next higher column's left side and, at
        /// column 0, the body's, table's and row's right sides compete. No adjacent cell is passed,
        /// so the full width goes to this cell.
        /// </summary>
        public void resolveRightBorder(FOTableCell cell, int row_num, int col_num
            , ObjectWithAttributes row_borders
            , ObjectWithAttributes cell_borders
            , int max_rows, int max_cols, FOTableRow row
            , ExtendedMap<int, FOTableCell> cell_map_for_row)
        {
            m_candidates.clear();

            if (_columns != null && !_columns.empty())
            {
                FOTableColumn the_column = (FOTableColumn)_columns.getObject(col_num);
                if (the_column != null)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(the_column, border_side.right, border_collapsed_from.column));
                }
                the_column = (FOTableColumn)_columns.getObject(col_num + 1);
                if (the_column != null)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(the_column, border_side.left, border_collapsed_from.column));
                }
            }

            // Only cells starting in column 0 take the body's, table's and row's right sides, as
            // that column lies on the table's outer right edge.
            if (cell.getColumnNumberLowestZeroBased() == 0)
            {
                addSideIfNotNone_LeftOrRight(new SideRTL(_body_borders, border_side.right, border_collapsed_from.body));

                if (_table_borders.padding_right == 0)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(_table_borders, border_side.right, border_collapsed_from.table));
                }

                if (row_borders.padding_right == 0)
                {
                    addSideIfNotNone_LeftOrRight(new SideRTL(row_borders, border_side.right, border_collapsed_from.row));
                }
            }

            // Built directly instead of through getCellBorderForRotatedCell, giving the same
            // cell-sourced right side.
            addSideIfNotNone_LeftOrRight(new SideRTL(cell_borders, border_side.right, border_collapsed_from.cell));

            resolveCell(cell, border_side.right, null, col_num);
        }
    }
}
