/*
 * Resolves collapsed-model table borders for one table body by choosing, for each cell edge, a
 * single border from the specs that the table, body, columns, rows and cells give that edge.
 * setupArrays records the rows of a window of up to SUBSET_SIZE rows in _rows_by_row_number_map
 * and fills _grid so every row/column slot holds the cell covering it. resolve then walks the grid
 * and calls the side methods, each of which clears and refills the shared _candidates list before
 * resolveCell picks a winner by width, then style, then source order, and writes it onto the cell
 * and any neighbour sharing the edge. Because the candidate and tie lists are instance fields,
 * side resolutions must run one at a time. The two-row collapse overloads rebuild a two-row grid
 * to resolve the edge where two row groups meet.
 */
using System;
using ibex4;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;

namespace ibex4.utils.borderresolvers
{
    /// <summary>
    /// This class/file resolves the borders of tables when collapse is set to
    /// "collapse".
    /// LTR languages format from left to right
    /// </summary>
    class CollapsedBorderResolverLTR : CollapsedBorderResolver
    {
        /// <summary>
        /// Tie-break order used by resolveCell when candidates share the widest width: the first
        /// source in this order found among the tied candidates wins, so a cell border beats a row
        /// border of the same width, and a table border loses to all others.
        /// </summary>
        static private ibex4.constants.border_collapsed_from[] _sourcePrecedence = new ibex4.constants.border_collapsed_from[] {
            constants.border_collapsed_from.cell,
            constants.border_collapsed_from.row,
            constants.border_collapsed_from.column,
            constants.border_collapsed_from.body,
            constants.border_collapsed_from.table
        };


        /// <summary>
        /// Scratch list rebuilt by each resolveCell call with the candidates whose width equals the
        /// largest seen so far.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> _borders_having_same_max_width = new ibex4.formattingobjects.ExtendedList<object>();
        /// <summary>
        /// Candidate borders for the edge being resolved; each side method clears it and then fills
        /// it through addSideIfNotNone before calling resolveCell.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> _candidates = new ibex4.formattingobjects.ExtendedList<object>();
        /// <summary>
        /// Scratch list in resolveCell holding the widest candidates whose style equals the best
        /// style.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> _bordersWithBestStyle = new ibex4.formattingobjects.ExtendedList<object>();
        /// <summary>
        /// Table columns keyed by zero-based column number; if two columns report the same number,
        /// the one enumerated later replaces the earlier.
        /// </summary>
        private ExtendedMap<int, FOTableColumn> _columns = new ExtendedMap<int, FOTableColumn>();
        private ibex4.renderer.RenderingContext _myrc;
        private FOTable _table;
        /// <summary>
        /// Rows whose index is below this value are skipped by collapse because an earlier window
        /// already covered them.
        /// </summary>
        private int _count_of_rows_already_resolved;
        /// <summary>
        /// Number of rows placed in the grid and resolved per collapse call that does work.
        /// </summary>
        private const int SUBSET_SIZE = 30;
        /// <summary>
        /// Row number, then column number, mapped to the cell occupying that slot; a cell spanning
        /// rows or columns is stored in every slot it covers, so comparing references tells whether
        /// two slots belong to the same cell.
        /// </summary>
        private ibex4.collections.ExtendedMap<int, ibex4.collections.ExtendedMap<int, ibex4.formattingobjects.tables.FOTableCell>> _grid
            = new ibex4.collections.ExtendedMap<int, ibex4.collections.ExtendedMap<int, ibex4.formattingobjects.tables.FOTableCell>>();
        /// <summary>
        /// Rows of the current window keyed by their row number in the body; resolve and
        /// resolveBottomBorder look up the current and following row here.
        /// </summary>
        private ibex4.collections.ExtendedMap<int, ibex4.formattingobjects.tables.FOTableRow> _rows_by_row_number_map
            = new ibex4.collections.ExtendedMap<int, ibex4.formattingobjects.tables.FOTableRow>();
        private ObjectWithAttributes _table_borders;
        private ObjectWithAttributes _body_borders;
        private FOTableBody _body;
        /// <summary>
        /// Column count bound: grid filling ignores columns at or beyond this value and the resolve
        /// loops stop before it.
        /// </summary>
        private int _highest_column_number_discovered;
        /// <summary>
        /// Row count of the body, used to recognise the last row so body, table and column bottom
        /// borders are offered there.
        /// </summary>
        private int _total_rows_in_current_body;

        /// <summary>
        /// table_parent is only checked for null; when non-null the table's traits are calculated
        /// before any of them are read. The table and body themselves act as border sources for
        /// table- and body-level candidates.
        /// </summary>
        public CollapsedBorderResolverLTR(ibex4.renderer.RenderingContext rc, ObjectWithAttributes table_parent, FOTable table, FOTableBody body)
        {
            _myrc = rc;
            _table = table;
            _body = body;
            if (table_parent != null)
            {
                _table.calcTraits();
            }
            _table_borders = _table;

            _highest_column_number_discovered = _table.getHighestColumnNumberDiscovered();

            // Column numbers come from getCorrectColumnNumberZeroBased so they match the
            // zero-based column keys used in _grid.
            _columns.Clear();
            if (_table != null)
            {
                ibex4.formattingobjects.ExtendedList<object> v = _table.getColumns();
                if (!ExtendedList<object>.empty(v))
                {
                    foreach (FOTableColumn c in v)
                    {
                        int cn = c.getCorrectColumnNumberZeroBased();
                        _columns[cn] = c;
                    }
                }
            }
            _body_borders = _body;
            _total_rows_in_current_body = _body.size();
        }
        /// <summary>
        /// Same setup as the other constructor but without calling calcTraits on the table, so the
        /// table's traits must already be computed.
        /// </summary>
        public CollapsedBorderResolverLTR(ibex4.renderer.RenderingContext rc, FOTable table, FOTableBody body)
        {
            _myrc = rc;
            _table = table;
            _body = body;
            _table_borders = _table;

            _highest_column_number_discovered = _table.getHighestColumnNumberDiscovered();

            _columns.Clear();
            if (_table != null)
            {
                ibex4.formattingobjects.ExtendedList<object> v = _table.getColumns();
                if (!ExtendedList<object>.empty(v))
                {
                    foreach (FOTableColumn c in v)
                    {
                        int cn = c.getCorrectColumnNumberZeroBased();
                        _columns[cn] = c;
                    }
                }
            }
            _body_borders = _body;
            _total_rows_in_current_body = _body.size();
        }

        /// <summary>
        /// Called per row; work happens only when row_index reaches the resolved count, so one call
        /// builds the grid and resolves a whole window of rows while the following calls in that
        /// window return at once.
        /// </summary>
        public override void collapse(ibex4.formattingobjects.ExtendedList<FOTableRow> rows, int row_index
            , FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body)
        {
            ibex4.formattingobjects.tables.FOTableRow row = rows.getAt(row_index);

            // If we have determined the borders around this row, we can skip the row
            if (row_index < _count_of_rows_already_resolved)
            {
                return;
            }
            // The grid and row map must be filled before resolve runs, since resolve reads cells
            // and rows only through them.
            setupArrays(rows, row_index);
            resolve(rows, row_index, header, footer, is_first_body, is_last_body);
            // The counter moves on by one less than the window size, for example 0 to 29, so the
            // last row of a window is processed again as the first row of the next, where its
            // following row is then within reach for the bottom edge.
            _count_of_rows_already_resolved = _count_of_rows_already_resolved + SUBSET_SIZE - 1;
            // Marks the table so that its borders are known to have been moved onto its cells.
            _table.setBordersCollapsedToCells(true);

        }
        /// <summary>
        /// Adds an empty column map for each row number from the current grid size up to
        /// new_max_rows minus one; for example a grid of 30 rows expanded to 33 gains rows 30, 31
        /// and 32. Existing rows are never cleared or shrunk.
        /// </summary>
        private void expand_grid(int new_max_rows, int max_cols)
        {
            int this_grid_rows = _grid.size();
            if (this_grid_rows < new_max_rows)
            {
                for (int r = _grid.size(); r < new_max_rows; r++)
                {
                    _grid[r] = new ExtendedMap<int, FOTableCell>();
                }
            }
        }

        /// <summary>
        /// Builds the row map and grid for the window starting at row_index, computing traits of
        /// each row and cell before their spans and borders are read.
        /// </summary>
        private void setupArrays(ExtendedList<FOTableRow> rows, int row_index)
        {
            _body.setBordersCollapsedToCells(true);

            int max_cols = _highest_column_number_discovered;

            // Window end, capped by the body size: with 0 rows resolved and 75 rows in the body it
            // is 30; with 58 resolved it is 75.
            int max_rows = Math.Min(_count_of_rows_already_resolved + SUBSET_SIZE, _body.size());
            int row_num = row_index;
            int ctr = 0;
            // Stores up to SUBSET_SIZE rows from row_index, keyed from the resolved count so the
            // keys line up with the row numbers used below when row_index equals that count.
            while (row_num < rows.size() && ctr < SUBSET_SIZE)
            {
                ibex4.formattingobjects.tables.FOTableRow row = rows.getAt(row_num);

                _rows_by_row_number_map.setObject(_count_of_rows_already_resolved + ctr, row);

                row.calcTraits();
                row_num++;
                ctr++;
            }

            expand_grid(max_rows, max_cols);

            int first_row_beyond_subset = max_rows;
            // Places every cell of each window row into all grid slots it covers; rows missing
            // from the map are skipped.
            for (int r = row_index; r < first_row_beyond_subset; r++)
            {
                FOTableRow row = _rows_by_row_number_map.get(r);
                if (row == null)
                {
                    continue;
                }
                foreach (FOTableCell cell in row)
                {
                    cell.calcTraits();
                    // Column range is inclusive, so a cell with colspan 3 starting at column 2
                    // covers columns 2, 3 and 4.
                    int cell_column_low = cell.getColumnNumberLowestZeroBased();
                    int cell_column_high = cell.getColumnNumberHighestZeroBased();
                    int cell_rows_spanned = cell.getRowspan();
                    // For example a cell in row 3 with rowspan 2 covers rows 3 and 4.
                    int last_row_covered = r + cell_rows_spanned - 1;
                    // A rowspan reaching past the window grows the grid and the local bound, for
                    // example bound 30 and a cell in row 29 spanning 3 rows raise it to 32, so the
                    // lower slots of that cell are filled.
                    if (last_row_covered >= max_rows)
                    {
                        expand_grid(last_row_covered + 1, max_cols);
                        max_rows = last_row_covered + 1;
                    }
                    // The first and last row numbers stored on the cell let resolve and
                    // resolveBottomBorder tell the top and bottom rows of a vertical span.
                    cell.setRowNumberOfFirstRow(r);
                    cell.setRowNumberOfLastRow(r + cell.getRowspan() - 1);
                    for (int x = r; x <= last_row_covered; x++)
                    {
                        if (x >= max_rows)
                        {
                            continue;
                        }
                        for (int c = cell_column_low; c <= cell_column_high; c++)
                        {
                            // Columns beyond the discovered column count are not stored in the
                            // grid.
                            if (c >= max_cols)
                            {
                                continue;
                            }
                            ExtendedMap<int, FOTableCell> map = getGridCellsForRow(x, true);
                            map[c] = cell;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the column map for one grid row: null for a negative row, null for an absent row
        /// unless insert is true, in which case an empty map is created and stored first.
        /// </summary>
        private ibex4.collections.ExtendedMap<int, ibex4.formattingobjects.tables.FOTableCell> getGridCellsForRow(int row_covered, bool insert)
        {
            if (row_covered < 0)
            {
                return null;
            }
            ExtendedMap<int, FOTableCell> map = _grid.get(row_covered);
            if (map == null)
            {
                if (!insert)
                {
                    return null;
                }
                map = new ExtendedMap<int, FOTableCell>();
                _grid.setObject(row_covered, map);
            }
            return map;
        }



        /// <summary>
        /// Walks each slot of the window and decides which edges of the occupying cell are resolved
        /// from that slot, so each shared edge is decided by one side only: top where nothing is
        /// above, bottom at the last covered row, left at column 0 or a gap, right at the cell's
        /// last column.
        /// </summary>
        private void resolve(ExtendedList<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body)
        {
            int max_cols = _highest_column_number_discovered;
            int max_rows = Math.Min(_count_of_rows_already_resolved + SUBSET_SIZE, _body.size());
            for (int rowNum = row_index; rowNum < max_rows; rowNum++)
            {
                ExtendedMap<int, FOTableCell> cell_map_for_row = getGridCellsForRow(rowNum, false);

                // True when the table was never split, or when it retains its after border on
                // split, or when this is the trailing part; it gates the table bottom border in
                // resolveBottomBorder.
                bool table_border_is_repeated = !(!_table.getRetainAfterBorderOnSplit() && !_table.getIsTrailingPart()) || !_table.getHasBeenSplit();

                ibex4.formattingobjects.tables.FOTableRow row = (FOTableRow)_rows_by_row_number_map.getObject(rowNum);
                bool rtl = row.getRTL();
                // Only row 0 of the body counts as first here.
                bool is_first_row = (rowNum == 0);
                // For example in a body of 10 rows only row 9 is the last row.
                bool is_last_row = ((rowNum + 1) == _total_rows_in_current_body);

                row.setBordersCollapsedToCells(true);
                ibex4.logical.ObjectWithAttributes row_borders = row;

                for (int colNum = 0; colNum < max_cols; colNum++)
                {
                    // A spanning cell is met once per slot it covers, so the checks below decide
                    // which of those visits resolve which edge.
                    FOTableCell cell = (FOTableCell)cell_map_for_row.getObject(colNum);
                    if (cell == null)
                    {
                        continue;
                    }
                    ibex4.logical.ObjectWithAttributes cell_borders = cell;

                    // at the head of spanned rows or no rows above, resolve border on top of the cell
                    bool first_row_of_a_spanned_cell = false;
                    bool has_no_row_above = false;
                    if (rowNum == 0)
                    {
                        has_no_row_above = true;
                        first_row_of_a_spanned_cell = true;
                    }
                    else
                    {
                        ExtendedMap<int, FOTableCell> upper_cell_map_for_row = getGridCellsForRow(rowNum - 1, false);
                        if (cell_map_for_row == null)
                        {
                            has_no_row_above = true;
                        }
                        else
                        {
                            if (upper_cell_map_for_row.getObject(colNum) == null)
                            {
                                has_no_row_above = true;
                            }
                        }
                    }
                    if (has_no_row_above)
                    {
                        // first_row_of_a_spanned_cell is true only at row 0 and becomes
                        // is_first_row, which decides whether the table top border may compete.
                        resolveTopBorder(cell, is_first_body, first_row_of_a_spanned_cell, row_borders, cell_borders, header, colNum, rtl);
                    }

                    // at the tail of a spanned rows, resolve border on bottom of the cell
                    bool is_bottom_of_spanned_cell = false;
                    int row_span = cell.getRowspan();
                    if (row_span == 1)
                    {
                        is_bottom_of_spanned_cell = true;
                    }
                    else
                    {
                        if (rowNum == cell.getRowNumberOfLastRow())
                        {
                            is_bottom_of_spanned_cell = true;
                        }
                    }
                    if (is_bottom_of_spanned_cell)
                    {
                        resolveBottomBorder(cell, is_last_row, is_last_body, rowNum, colNum, row_borders, cell_borders, footer, max_rows, table_border_is_repeated, rtl);
                    }
                    // at the first of the row or no cell on left, resolve border of left of the cell
                    bool is_the_first_of_whole_row = false;
                    if (rowNum == cell.getRowNumberOfFirstRow())
                    {
                        if (colNum == 0)
                        {
                            is_the_first_of_whole_row = true;
                        }
                        else if (cell_map_for_row.getObject(colNum - 1) == null)
                        {
                            is_the_first_of_whole_row = true;
                        }
                    }
                    if (is_the_first_of_whole_row)
                    {
                        // At column 0 resolveLeft also offers the body and table left borders; in
                        // the gap case it still offers the table left border when the table's left
                        // padding is zero.
                        resolveLeft(cell, rowNum, colNum, row_borders, cell_borders, max_rows, rtl);
                    }
                    // at the head of spanned columns, resolve border of right of the cell
                    if (cell.getColumnNumberHighestZeroBased() == colNum)
                    {
                        resolveRightBorder(cell, rowNum, colNum, row_borders, cell_borders, max_rows, max_cols, row, cell_map_for_row, rtl);
                    }
                }
            }
        }
        /// <summary>
        /// Wraps the cell's own border for the requested side as a cell-sourced candidate; a side
        /// outside the four handled falls back to left.
        /// </summary>
        private SideLTR getCellBorderForRotatedCell(ibex4.constants.border_side required, ibex4.logical.ObjectWithAttributes cell_borders)
        {
            switch (required)
            {
                case constants.border_side.top:
                    return new SideLTR(cell_borders, constants.border_side.top, constants.border_collapsed_from.cell);

                case constants.border_side.bottom:
                    return new SideLTR(cell_borders, constants.border_side.bottom, constants.border_collapsed_from.cell);

                case constants.border_side.left:
                    return new SideLTR(cell_borders, constants.border_side.left, constants.border_collapsed_from.cell);

                case constants.border_side.right:
                    return new SideLTR(cell_borders, constants.border_side.right, constants.border_collapsed_from.cell);
            }
            return new SideLTR(cell_borders, constants.border_side.left, constants.border_collapsed_from.cell);
        }
        /// <summary>
        /// Same as the overload above, but top and bottom also pass the column offset within the
        /// cell, so a cell spanning several columns can carry a separate border per column; left
        /// and right ignore the offset.
        /// </summary>
        private SideLTR getCellBorderForRotatedCell(ibex4.constants.border_side required, ibex4.logical.ObjectWithAttributes cell_borders, int column_offset)
        {
            switch (required)
            {
                case constants.border_side.top:
                    return new SideLTR(cell_borders, constants.border_side.top, constants.border_collapsed_from.cell, column_offset);

                case constants.border_side.bottom:
                    return new SideLTR(cell_borders, constants.border_side.bottom, constants.border_collapsed_from.cell, column_offset);

                case constants.border_side.left:
                    return new SideLTR(cell_borders, constants.border_side.left, constants.border_collapsed_from.cell);

                case constants.border_side.right:
                    return new SideLTR(cell_borders, constants.border_side.right, constants.border_collapsed_from.cell);
            }
            return new SideLTR(cell_borders, constants.border_side.left, constants.border_collapsed_from.cell);
        }


        /// <summary>
        /// Collects candidates for a cell's top edge, from body top, table top, column top, header
        /// bottom, row top and cell top, and then resolves them with no adjacent cell, so the whole
        /// winning width goes to this cell's top.
        /// </summary>
        private void resolveTopBorder(FOTableCell cell, bool is_first_body, bool is_first_row, ibex4.logical.ObjectWithAttributes row_borders, ibex4.logical.ObjectWithAttributes cell_borders, ibex4.logical.ObjectWithAttributes header_borders, int colNum, bool rtl)
        {
            _candidates.clear();
            // The body top border is offered for every top edge resolved, not only in the first
            // row.
            addSideIfNotNone(new SideLTR(_body_borders, constants.border_side.top, constants.border_collapsed_from.body));
            if (is_first_body)
            {
                // A table top border is considered only when the table has no top padding, which
                // matches collapsed borders touching the cells directly.
                if (_table_borders.padding_top == 0)
                {
                    // no table top border when table is split unless retain or leading part
                    bool table_top_border_applies = true;
                    // A split table keeps its top border only on the leading part or when it
                    // retains the before border on split.
                    if (_table.getHasBeenSplit())
                    {
                        if (!_table.getIsLeadingPart() && !_table.getRetainBeforeBorderOnSplit())
                        {
                            table_top_border_applies = false;
                        }
                    }
                    // no table top border when header has a top border, there is one already
                    if (!(_body is FOTableHeader) && _table.getHeaderForBorderCollapse() != null)
                    {
                        table_top_border_applies = false;
                    }
                    if (_body is FOTableFooter)
                    {
                        table_top_border_applies = false;
                    }
                    // Even when all checks pass, the table top border is offered only for the
                    // first row.
                    if (table_top_border_applies && is_first_row)
                    {
                        addSideIfNotNone(new SideLTR(_table_borders, constants.border_side.top, constants.border_collapsed_from.table));
                    }
                }
                // Column top borders are offered only within the first body.
                if (_columns != null)
                {
                    FOTableColumn col = (FOTableColumn)_columns.getObject(colNum);
                    if (col != null)
                    {
                        addSideIfNotNone(new SideLTR(col, constants.border_side.top, constants.border_collapsed_from.column));
                    }
                }
            }
            if (header_borders != null)
            {

                // The header's bottom border is tagged as a row source, so in a tie it ranks with
                // row borders, below cells.
                addSideIfNotNone(new SideLTR(header_borders, constants.border_side.bottom, constants.border_collapsed_from.row));
            }
            // The row's top border competes only when the row has no top padding.
            if (row_borders.padding_top == 0)
            {

                addSideIfNotNone(new SideLTR(row_borders, constants.border_side.top, constants.border_collapsed_from.row));
            }
            addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.top, cell_borders));

            resolveCell(cell, constants.border_side.top, null, colNum, rtl);
        }


        /// <summary>
        /// Resolves only the bottom edge of each column slot of every cell in one row, treating it
        /// as the last row of the last body, with max_rows 0 so no following row is considered; an
        /// empty row does nothing.
        /// </summary>
        public void resolveAfterBorderOnly(FOTableRow row, FOTableFooter footer, bool table_border_is_repeated, bool rtl)
        {
            if (row.empty())
            {
                return;
            }
            foreach (FOTableCell cell in row)
            {
                for (int c = cell.getColumnNumberLowestZeroBased(); c <= cell.getColumnNumberHighestZeroBased(); c++)
                {
                    resolveBottomBorder(cell, true, true, 0, c, row, cell, footer, 0, table_border_is_repeated, rtl);
                    // The cell's block-progression dimension is recalculated after each edge is
                    // set so its size reflects the border just chosen.
                    cell.recalculateOwnBlockProgressionDimension(_myrc);
                }
            }
        }
        /// <summary>
        /// Mirrors resolveAfterBorderOnly for top edges, passing true for first body and first row
        /// so the table top border may compete, subject to the checks in resolveTopBorder.
        /// </summary>
        public void resolveBeforeBorderOnly(FOTableRow row, FOTableHeader header, bool table_border_is_repeated, bool rtl)
        {
            if (row.empty())
            {
                return;
            }
            foreach (FOTableCell cell in row)
            {
                for (int c = cell.getColumnNumberLowestZeroBased(); c <= cell.getColumnNumberHighestZeroBased(); c++)
                {
                    resolveTopBorder(cell, true, true, row, cell, header, c, rtl);
                    cell.recalculateOwnBlockProgressionDimension(_myrc);
                }
            }
        }
        /// <summary>
        /// Collects candidates for a cell's bottom edge and those of the cell directly below, then
        /// resolves them; when a cell below exists in the grid, the winner is split between the two
        /// cells.
        /// </summary>
        private void resolveBottomBorder(FOTableCell cell, bool is_last_row_in_body, bool is_last_body, int row_num, int col_num, ibex4.logical.ObjectWithAttributes row_borders, ibex4.logical.ObjectWithAttributes cell_borders, ibex4.logical.ObjectWithAttributes footer_borders, int max_rows, bool table_border_is_repeated, bool rtl)
        {
            _candidates.clear();

            // if at end of this body...
            if (is_last_row_in_body)
            {
                addSideIfNotNone(new SideLTR(_body_borders, constants.border_side.bottom, constants.border_collapsed_from.body));

                // see if table border should resolve...should affect bottom border
                //  but only if it repeats AND no footer
                if (is_last_body)
                {
                    // footer_borders passed ensures footer is not normal
                    // footers are not repeatable so this border doesn't apply on footers
                    // means only footers passing is ok
                    if (table_border_is_repeated)
                    {
                        // The table bottom border needs zero table bottom padding, either no
                        // footer or this body being a footer, and this body not being a header.
                        if (_table_borders.padding_bottom == 0)
                        {
                            if (footer_borders == null || _body is FOTableFooter)
                            {
                                // no table bottom border for header
                                //this may happen in short table, but should not in reality
                                if (!(_body is FOTableHeader))
                                {
                                    addSideIfNotNone(new SideLTR(_table_borders, constants.border_side.bottom, constants.border_collapsed_from.table));
                                }
                            }
                        }
                    }
                }


                if (_columns != null)
                {

                    if (_columns.size() > 0)
                    {
                        FOTableColumn col = (FOTableColumn)_columns.getObject(col_num);
                        if (col != null)
                        {
                            addSideIfNotNone(new SideLTR(col, constants.border_side.bottom, constants.border_collapsed_from.column));
                        }
                    }
                }
            }


            // The row's bottom border competes only when the row has no bottom padding.
            if (row_borders.padding_bottom == 0)
            {

                addSideIfNotNone(new SideLTR(row_borders, constants.border_side.bottom, constants.border_collapsed_from.row));
            }


            // cell borders resolve conditionally
            if (!cell.getHasBeenSplit())
            {
                addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.bottom, cell_borders));
            }
            else if (!cell.getIsLeadingPart())
            {
                // these should be resolved in this body
                addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.bottom, cell_borders));
            }
            else if (cell.getRetainAfterBorderOnSplit())
            {
                // these should be resolved in this body
                addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.bottom, cell_borders));
            }

            FOTableCell other_cell = null;
            // The following row is looked at only within max_rows, so the last row of a window has
            // no lower neighbour here.
            if ((row_num + 1) < max_rows)
            {
                ibex4.formattingobjects.tables.FOTableRow other_row = (FOTableRow)_rows_by_row_number_map.getObject(row_num + 1);
                if (other_row != null)
                {
                    addSideIfNotNone(new SideLTR(other_row, constants.border_side.top, constants.border_collapsed_from.row));
                    ExtendedMap<int, FOTableCell> map = getGridCellsForRow(row_num + 1, false);
                    if (map != null)
                    {
                        other_cell = (FOTableCell)map.getObject(col_num);
                        if (other_cell != null)
                        {
                            // when cell is merged...need to resolve the bottom border conflict of the main cell
                            int off_set = col_num - other_cell.getColumnNumberLowestZeroBased();

                            addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.top, other_cell, off_set));
                        }
                    }
                }
            }
            // If the cell below is the same cell, resolveCell drops it so no halving happens.
            resolveCell(cell, constants.border_side.bottom, other_cell, col_num, rtl);
        }
        /// <summary>
        /// Same as resolveBottomBorder, with the upper body's bottom border and the lower body's
        /// top border added first as body-sourced candidates when those bodies are given.
        /// </summary>
        private void resolve_bottom_border_merging_two_parts(FOTableBody upper_body, FOTableBody lower_body,
        FOTableCell cell, bool is_last_row_in_body, bool is_last_body, int row_num, int col_num, ibex4.logical.ObjectWithAttributes row_borders, ibex4.logical.ObjectWithAttributes cell_borders, ibex4.logical.ObjectWithAttributes footer_borders, int max_rows, bool table_border_is_repeated, bool rtl)
        {
            _candidates.clear();

            // if this cell is physically in the last body
            if (upper_body != null)
            {
                addSideIfNotNone(new SideLTR(upper_body, constants.border_side.bottom, constants.border_collapsed_from.body));
            }
            if (lower_body != null)
            {
                addSideIfNotNone(new SideLTR(lower_body, constants.border_side.top, constants.border_collapsed_from.body));
            }
            if (is_last_row_in_body)
            {
                // if the resolution of the body border is being done for the last row, then we will satify the body bottom border
                addSideIfNotNone(new SideLTR(_body_borders, constants.border_side.bottom, constants.border_collapsed_from.body));

                // see if table border should resolve...should affect bottom border
                //  but only if it repeats AND no footer
                if (is_last_body)
                {
                    // footer_borders passed ensures footer is not normal
                    // footers are not repeatable so this border doesn't apply on footers
                    // means only footers passing is ok
                    if (table_border_is_repeated)
                    {
                        if (_table_borders.padding_bottom == 0)
                        {
                            if (footer_borders == null || _body is FOTableFooter)
                            {
                                // no table bottom border for header
                                //this may happen in short table, but should not in reality
                                if (!(_body is FOTableHeader))
                                {
                                    addSideIfNotNone(new SideLTR(_table_borders, constants.border_side.bottom, constants.border_collapsed_from.table));
                                }
                            }
                        }
                    }
                }


                if (_columns != null)
                {

                    if (_columns.size() > 0)
                    {
                        FOTableColumn col = (FOTableColumn)_columns.getObject(col_num);
                        if (col != null)
                        {
                            addSideIfNotNone(new SideLTR(col, constants.border_side.bottom, constants.border_collapsed_from.column));
                        }
                    }
                }
            }


            if (row_borders.padding_bottom == 0)
            {

                addSideIfNotNone(new SideLTR(row_borders, constants.border_side.bottom, constants.border_collapsed_from.row));
            }


            // cell borders resolve conditionally
            if (!cell.getHasBeenSplit())
            {
                addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.bottom, cell_borders));
            }
            else if (!cell.getIsLeadingPart())
            {
                // these should be resolved in this body
                addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.bottom, cell_borders));
            }
            else if (cell.getRetainAfterBorderOnSplit())
            {
                // these should be resolved in this body
                addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.bottom, cell_borders));
            }

            FOTableCell other_cell = null;
            if ((row_num + 1) < max_rows)
            {
                ibex4.formattingobjects.tables.FOTableRow other_row = (FOTableRow)_rows_by_row_number_map.getObject(row_num + 1);
                if (other_row != null)
                {
                    addSideIfNotNone(new SideLTR(other_row, constants.border_side.top, constants.border_collapsed_from.row));
                    ExtendedMap<int, FOTableCell> map = getGridCellsForRow(row_num + 1, false);
                    if (map != null)
                    {
                        other_cell = (FOTableCell)map.getObject(col_num);
                        if (other_cell != null)
                        {
                            // when cell is merged...need to resolve the bottom border conflict of the main cell
                            int off_set = col_num - other_cell.getColumnNumberLowestZeroBased();

                            addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.top, other_cell, off_set));
                        }
                    }
                }
            }
            resolveCell(cell, constants.border_side.bottom, other_cell, col_num, rtl);
        }
        /// <summary>
        /// Collects candidates for a cell's left edge and resolves them on this cell only, since no
        /// adjacent cell is passed to resolveCell.
        /// </summary>
        public void resolveLeft(FOTableCell cell, int row_num, int col_num, ibex4.logical.ObjectWithAttributes row_borders, ibex4.logical.ObjectWithAttributes cell_borders, int max_rows, bool rtl)
        {
            _candidates.clear();

            // The body's left border is offered only at column 0.
            if (col_num == 0)
            {
                addSideIfNotNone(new SideLTR(_body_borders, constants.border_side.left, constants.border_collapsed_from.body));
            }
            // The table's left border is offered whenever the table has no left padding,
            // independent of the column number.
            if (_table_borders.padding_left == 0)
            {
                addSideIfNotNone(new SideLTR(_table_borders, constants.border_side.left, constants.border_collapsed_from.table));
            }
            if (row_borders.padding_left == 0)
            {
                addSideIfNotNone(new SideLTR(row_borders, constants.border_side.left, constants.border_collapsed_from.row));
            }
            if (!ExtendedMap<int, FOTableColumn>.empty(_columns))
            {
                FOTableColumn col = (FOTableColumn)_columns.getObject(col_num);
                if (col != null)
                {
                    addSideIfNotNone(new SideLTR(col, constants.border_side.left, constants.border_collapsed_from.column));
                }
            }
            addSideIfNotNone(getCellBorderForRotatedCell(constants.border_side.left, cell_borders));

            resolveCell(cell, constants.border_side.left, null, col_num, rtl);
        }
        /// <summary>
        /// Drops null candidates and those whose style is none, so only visible or hidden borders
        /// reach resolveCell.
        /// </summary>
        private void addSideIfNotNone(SideLTR side)
        {
            if (side == null)
            {
                return;
            }
            if (side.getIsNone())
            {
                return;
            }
            _candidates.push_back(side);
        }


        /// <summary>
        /// Collects candidates for a cell's right edge and the left edge of its right neighbour,
        /// then resolves them; when a different cell sits to the right, the winning width is shared
        /// between the two.
        /// </summary>
        public void resolveRightBorder(FOTableCell cell, int row_num, int col_num, ibex4.logical.ObjectWithAttributes row_borders, ibex4.logical.ObjectWithAttributes cell_borders, int max_rows, int max_cols, FOTableRow row, ExtendedMap<int, FOTableCell> cell_map_for_row, bool rtl)
        {
            _candidates.clear();
            // The right border of this column and the left border of the next column both meet at
            // this edge.
            if (!ExtendedMap<int, FOTableColumn>.empty(_columns))
            {
                FOTableColumn col = (FOTableColumn)_columns.getObject(col_num);
                if (col != null)
                {
                    addSideIfNotNone(new SideLTR(col, constants.border_side.right, constants.border_collapsed_from.column));
                }
                col = (FOTableColumn)_columns.getObject(col_num + 1);
                if (col != null)
                {
                    addSideIfNotNone(new SideLTR(col, constants.border_side.left, constants.border_collapsed_from.column));
                }
            }
            // Only the cell ending at the last column, for example highest column 4 when max_cols
            // is 5, also gets body, table and row right borders.
            if ((cell.getColumnNumberHighestZeroBased() + 1) == max_cols)
            {
                addSideIfNotNone(new SideLTR(_body_borders, constants.border_side.right, constants.border_collapsed_from.body));
                if (_table_borders.padding_right == 0)
                {
                    addSideIfNotNone(new SideLTR(_table_borders, constants.border_side.right, constants.border_collapsed_from.table));
                }
                if (row_borders.padding_right == 0)
                {
                    addSideIfNotNone(new SideLTR(row_borders, constants.border_side.right, constants.border_collapsed_from.row));
                }
            }
            // The cell's right border is taken without a column offset, unlike top and bottom
            // borders.
            addSideIfNotNone(new SideLTR(cell_borders, constants.border_side.right, constants.border_collapsed_from.cell));

            FOTableCell other_cell = null;
            // The neighbour is the cell in the next slot of the same row, unless it is this same
            // cell.
            if ((col_num + 1) < max_cols)
            {
                other_cell = (FOTableCell)cell_map_for_row.getObject(col_num + 1);
                if (cell == other_cell)
                {
                    other_cell = null;
                }
            }
            if (other_cell != null)
            {
                addSideIfNotNone(new SideLTR(other_cell, constants.border_side.left, constants.border_collapsed_from.cell));
            }
            resolveCell(cell, constants.border_side.right, other_cell, col_num, rtl);
        }

        /// <summary>
        /// Writes the winning border onto the main cell and, when given, the mirrored side of the
        /// adjacent cell, halving the width by integer division so a width of 5 gives 2 to each
        /// cell.
        /// </summary>
        private void setBorderOnTwoAdjacentCells(FOTableCell main_cell, FOTableCell adjacent_cell, SideLTR detail, constants.border_side side, int width, int col_num, bool rtl)
        {
            if (adjacent_cell != null)
            {
                width = width / 2;
            }
            // Offset of the resolved column within the main cell, for example column 4 in a cell
            // starting at 2 gives 2.
            int offset = col_num - main_cell.getColumnNumberLowestZeroBased();

            setBorderOnOneCell(main_cell, detail, side, width, offset, rtl);

            if (adjacent_cell != null)
            {
                int adjacent_offset = 0;
                switch (side)
                {
                    case constants.border_side.right:
                        // The neighbour to the right receives the border on its left side at
                        // offset 0.
                        adjacent_offset = 0;
                        setBorderOnOneCell(adjacent_cell, detail, constants.border_side.left, width, adjacent_offset, rtl);
                        break;

                    case constants.border_side.left:
                        // For a left edge the neighbour's right side is set with its highest
                        // column number as the offset.
                        adjacent_offset = adjacent_cell.getColumnNumberHighestZeroBased();
                        setBorderOnOneCell(adjacent_cell, detail, constants.border_side.right, width, adjacent_offset, rtl);
                        break;

                    case constants.border_side.top:
                        // Vertical neighbours use the offset of the same column within their own
                        // column range.
                        adjacent_offset = col_num - adjacent_cell.getColumnNumberLowestZeroBased();
                        setBorderOnOneCell(adjacent_cell, detail, constants.border_side.bottom, width, adjacent_offset, rtl);
                        break;

                    case constants.border_side.bottom:
                        adjacent_offset = col_num - adjacent_cell.getColumnNumberLowestZeroBased();
                        setBorderOnOneCell(adjacent_cell, detail, constants.border_side.top, width, adjacent_offset, rtl);
                        break;
                }
            }
        }
        /// <summary>
        /// Applies the chosen style, colour and width to one side of a cell at the given column
        /// offset.
        /// </summary>
        private void setBorderOnOneCell(FOTableCell cell, SideLTR detail, constants.border_side side, int width, int offset, bool rtl)
        {
            switch (side)
            {
                case constants.border_side.top:
                    cell.setBorder(constants.border_side.top, detail.style, width, detail.color, offset, rtl);
                    break;

                case constants.border_side.left:
                    cell.setBorder(constants.border_side.left, detail.style, width, detail.color, offset, rtl);
                    break;

                case constants.border_side.right:
                    cell.setBorder(constants.border_side.right, detail.style, width, detail.color, offset, rtl);
                    break;

                case constants.border_side.bottom:
                    cell.setBorder(constants.border_side.bottom, detail.style, width, detail.color, offset, rtl);
                    break;
            }
        }
        /// <summary>
        /// Picks one border from _candidates and applies it: a hidden candidate stops the search
        /// and sets width 0, otherwise the widest wins, a tie in width goes to the higher style
        /// value, and a tie in style goes to the first source in _sourcePrecedence.
        /// </summary>
        private void resolveCell(FOTableCell cell, constants.border_side side, FOTableCell adjacent_cell, int col_num, bool rtl)
        {
            // A cell never shares an edge with itself, so an identical neighbour is dropped to
            // avoid halving.
            if (cell == adjacent_cell)
            {
                adjacent_cell = null;
            }
            int max_width = -1;
            _borders_having_same_max_width.clear();

            // find the highest border width
            constants.border_style max_style = border_style.none;
            foreach (Object aCandidate in _candidates)
            {
                SideLTR detail = (SideLTR)aCandidate;
                if (detail.getIsNone())
                {
                    continue;
                }
                // A hidden border suppresses the edge immediately, even if a wider candidate comes
                // later in the list.
                if (detail.getIsHidden())
                {
                    setBorderOnTwoAdjacentCells(cell, adjacent_cell, detail, side, 0, col_num, rtl);
                    return;
                }
                // The first candidate always starts the tie list; any wider one replaces it.
                if (_borders_having_same_max_width.Count == 0 || detail.width_uncollapsed > max_width)
                {
                    max_width = detail.width_uncollapsed;
                    _borders_having_same_max_width.clear();
                    _borders_having_same_max_width.push_back(detail);
                    max_style = detail.style;
                }
                else if (detail.width_uncollapsed == max_width)
                {
                    // Styles are compared by their enum values, so among equal widths the larger
                    // value wins and empties the tie list.
                    if ((int)detail.style > (int)max_style)
                    {
                        _borders_having_same_max_width.clear();
                        _borders_having_same_max_width.push_back(detail);
                        max_style = detail.style;
                    }
                    else if (detail.style == max_style)
                    {
                        _borders_having_same_max_width.push_back(detail);
                    }
                }
            }
            // With no visible candidate the edge gets a default SideLTR with width 0.
            if (_borders_having_same_max_width.Count == 0)
            {
                SideLTR side_for_efo = new SideLTR();
                setBorderOnTwoAdjacentCells(cell, adjacent_cell, side_for_efo, side, 0, col_num, rtl);
                return;
            }
            if (_borders_having_same_max_width.Count == 1)
            {
                SideLTR detail = (SideLTR)_borders_having_same_max_width[0];
                setBorderOnTwoAdjacentCells(cell, adjacent_cell, detail, side, detail.width_uncollapsed, col_num, rtl);
                return;
            }
            // Keeps only the tied candidates that have the best style.
            _bordersWithBestStyle.clear();
            foreach (Object aBorder in _borders_having_same_max_width)
            {
                SideLTR detail = (SideLTR)aBorder;
                if (detail.style == max_style)
                {
                    _bordersWithBestStyle.push_back(detail);
                }
            }
            if (_bordersWithBestStyle.Count == 0)
            {
                return;
            }
            if (_bordersWithBestStyle.Count == 1)
            {
                SideLTR detail = (SideLTR)_bordersWithBestStyle[0];
                setBorderOnTwoAdjacentCells(cell, adjacent_cell, detail, side, detail.width_uncollapsed, col_num, rtl);
                return;
            }

            bool found_return = false;
            // For example a row and a cell border both 2 wide with the same style: cell comes
            // first in the precedence list, so the cell's border is applied.
            foreach (ibex4.constants.border_collapsed_from @from in _sourcePrecedence)
            {
                foreach (SideLTR side_detail in _borders_having_same_max_width)
                {
                    if (side_detail.from == @from)
                    {
                        setBorderOnTwoAdjacentCells(cell, adjacent_cell, side_detail, side, side_detail.width_uncollapsed, col_num, rtl);
                        found_return = true;
                        break;
                    }
                }
                if (found_return)
                {
                    break;
                }
            }
            return;

        }
        /// <summary>
        /// Builds a two-row grid from the last row of the upper group (row 0) and the first row of
        /// the lower group (row 1) and returns the column count; a count below 1 means nothing was
        /// built.
        /// </summary>
        private int setupArraysFor2RowsOnly(FOTableRow header_last, FOTableRow body_first, ExtendedList<FOTableCell> upper_cells, ExtendedList<FOTableCell> lower_cells)
        {
            int max_cols = Math.Max(header_last.getHighestColumnNumberIncludingColspan(), body_first.getHighestColumnNumberIncludingColspan());
            if (max_cols < 1)
            {
                return max_cols;
            }
            int max_rows = 2;

            // The row map is replaced so only these two rows can be found by resolveBottomBorder.
            _rows_by_row_number_map = new ExtendedMap<int, FOTableRow>();
            _rows_by_row_number_map.setObject(0, header_last);
            _rows_by_row_number_map.setObject(1, body_first);
            expand_grid(max_rows, max_cols);
            // Upper cells go into row 0 across their columns and lower cells into row 1; rowspans
            // are not followed here.
            foreach (FOTableCell cell in upper_cells)
            {
                int cell_column_low = cell.getColumnNumberLowestZeroBased();
                int cell_column_high = cell.getColumnNumberHighestZeroBased();
                int last_row_covered = 0;


                // fill the grid structures we will need for resolution
                for (int x = 0; x <= last_row_covered; x++)
                {
                    for (int c = cell_column_low; c <= cell_column_high; c++)
                    {
                        if (c >= max_cols)
                        {
                            continue;
                        }
                        ExtendedMap<int, FOTableCell> map = getGridCellsForRow(x, true);
                        if (map != null)
                        {
                            map.setObject(c, cell);
                        }
                    }
                }
            }
            foreach (FOTableCell cell in lower_cells)
            {
                int cell_column_low = cell.getColumnNumberLowestZeroBased();
                int cell_column_high = cell.getColumnNumberHighestZeroBased();
                int cell_rows_spanned = cell.getRowspan();
                int last_row_covered = 1;


                // fill the grid structures we will need for resolution
                for (int c = cell_column_low; c <= cell_column_high; c++)
                {
                    if (c >= max_cols)
                    {
                        continue;
                    }
                    ExtendedMap<int, FOTableCell> map = getGridCellsForRow(last_row_covered, true);
                    map.setObject(c, cell);
                }
            }
            return max_cols;
        }
        /// <summary>
        /// Resolves only the edge between the two rows: for each column of row 0 it resolves the
        /// upper cell's bottom against the lower row and cell, as a non-last row so body, table and
        /// column bottom borders are not offered.
        /// </summary>
        public void collapse(FOTableRow header_last, FOTableRow body_first, ExtendedList<FOTableCell> upper_cells, ExtendedList<FOTableCell> lower_cells, bool lower_is_last_body, bool rtl)
        {

            int max_cols = setupArraysFor2RowsOnly(header_last, body_first, upper_cells, lower_cells);
            if (max_cols < 1)
            {
                return;
            }
            int rowNum = 0; //first row in two is the only one affected here
            ExtendedMap<int, FOTableCell> cell_map_for_row = getGridCellsForRow(rowNum, false);
            ibex4.formattingobjects.tables.FOTableRow row = _rows_by_row_number_map.get(rowNum);
            ibex4.logical.ObjectWithAttributes row_borders = row;

            for (int colNum = 0; colNum < max_cols; colNum++)
            {
                // Columns with no upper cell in row 0 are skipped.
                if (!cell_map_for_row.ContainsKey(colNum))
                {
                    continue;
                }
                FOTableCell cell = cell_map_for_row[colNum];
                if (cell == null)
                {
                    continue;
                }
                ibex4.logical.ObjectWithAttributes cell_borders = cell;

                // lower body row only has to worry about bottom borders on its first row
                // since its otherwise a second row in the collapse...
                bool lower_body_first_row_only = false;

                // in collapse, footers are always last body
                resolveBottomBorder(cell, lower_body_first_row_only, lower_is_last_body, rowNum, colNum, row_borders, cell_borders, null, 2, false, rtl);
            }
        }
        /// <summary>
        /// Same as the two-row collapse above, but each edge also weighs the upper body's bottom
        /// and the lower body's top borders.
        /// </summary>
        public void collapse_merging_two_parts(FOTableBody upper_body, FOTableBody lower_body
            , FOTableRow upper_body_last_row, FOTableRow lower_body_first_row, ExtendedList<FOTableCell> upper_cells,
            ExtendedList<FOTableCell> lower_cells, bool lower_is_last_body, bool rtl)
        {

            int max_cols = setupArraysFor2RowsOnly(upper_body_last_row, lower_body_first_row, upper_cells, lower_cells);
            if (max_cols < 1)
            {
                return;
            }
            int rowNum = 0; //first row in two is the only one affected here
            ExtendedMap<int, FOTableCell> cell_map_for_row = getGridCellsForRow(rowNum, false);
            ibex4.formattingobjects.tables.FOTableRow row = (FOTableRow)_rows_by_row_number_map.getObject(rowNum);
            ibex4.logical.ObjectWithAttributes row_borders = row;

            for (int colNum = 0; colNum < max_cols; colNum++)
            {
                // Empty slots in row 0 come back as null from the map and are skipped.
                FOTableCell cell = (FOTableCell)cell_map_for_row.getObject(colNum);
                if (cell == null)
                {
                    continue;
                }
                ibex4.logical.ObjectWithAttributes cell_borders = cell;

                // lower body row only has to worry about bottom borders on its first row
                // since its otherwise a second row in the collapse...
                bool lower_body_first_row_only = false;

                // in collapse, footers are always last body
                resolve_bottom_border_merging_two_parts(upper_body, lower_body, cell, lower_body_first_row_only, lower_is_last_body, rowNum, colNum, row_borders, cell_borders, null, 2, false, rtl);
            }
        }
    }
}
