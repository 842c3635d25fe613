/*
 * Draws a table fragment to PDF. With collapsed borders it first links each cell to the cells
 * below and beside it across header, bodies and footer, mirrored for right-to-left tables. It then
 * resolves the shared borders at each boundary: header over first body, each pair of consecutive
 * bodies, and last body over footer. Next it collects ids and index keys, pushes the allocation
 * transform, writes the table background and pushes the content transform. Three passes over
 * header, bodies and footer follow: backgrounds only, normal content, borders only. The two
 * transforms are popped in reverse order around the table's own borders.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.borderresolvers;

namespace ibex4.destinations.pdf.writers
{
    internal class PDFFOTableWriter : IDCollector, IPDFWriter
    {
        /// <summary>
        /// writee is cast to FOTable, so any other non-null object throws InvalidCastException.
        /// </summary>
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object writee, bool add_objects, epass_type pass_type)
        {
            if (null == writee) return;
            RenderingContext rc = adapter.getRC();
            FOTable table = (FOTable)writee;
            FOTableHeader header = null;
            FOTableFooter footer = null;
            // A header or footer that does not apply to this fragment stays null, so it is neither
            // merged nor written.
            if (table.getDoesHeaderApplyToThisFragment()) header = table.getHeader();
            if (table.getDoesFooterApplyToThisFragment()) footer = table.getFooter();
            if (table.getBordersAreCollapsed())
            {
                // Adjacency links and rendered-already flags are rebuilt before any border merging
                // below.
                if (table.getRTL()) updateAdjacentCellPointersRTL(table, header, footer);
                else updateAdjacentCellPointers(table, header, footer);
                mergeBorderOnHeader(rc, table, header);
                mergeBorderOnFooter(rc, table, footer);
                if (!table.empty())
                {
                    FOTableBody prev = null;
                    int index = 0;
                    // Each body is merged with the body before it, so n bodies give n-1 merges.
                    foreach (FOTableBody body in table)
                    {
                        if (null != prev)
                        {
                            // With 3 bodies, the pair (0,1) gets index 1, so 1+1≠3 and the flag is
                            // false; the pair (1,2) gets index 2, so 2+1=3 and it is true.
                            bool lowerIsLast = index + 1 == table.size();
                            merge_borders_on_two_parts(rc, table, prev, body, lowerIsLast, table.getRTL());
                        }
                        prev = body;
                        index++;
                    }
                }
            }
            collectIdsAndIndexKeys(adapter, stack, tstack, table, add_objects);
            // The allocation transform is popped last, after the table's own borders.
            tstack.push(TransformationHelper.makeAllocationTransform(tstack, table));
            adapter.writeBackground(stack, tstack, table, true, add_objects);
            // The content transform covers every child pass and is popped before the table borders
            // are written.
            tstack.push(TransformationHelper.makeContentTransform(tstack, table));
            // Pass 0 draws only backgrounds, pass 1 normal content and pass 2 only borders. Each
            // pass walks header, bodies and footer in turn, so no background is drawn over content
            // from another part.
            for (int i = 0; i < 3; i++)
            {
                epass_type pass_for_childs = epass_type.normal;
                // NOTE we render all the table backgrounds before ANY other content
                switch (i)
                {
                    case 0: pass_for_childs = epass_type.table_backgrounds_only; break;
                    case 1: pass_for_childs = epass_type.normal; break;
                    case 2: pass_for_childs = epass_type.table_borders_only; break;
                }
                if (null != header)
                {
                    WriterFactory.write(adapter, stack, tstack, header, add_objects, pass_for_childs);
                }
                // The first/last body flags are set once, in pass 0, before any body is written,
                // so all three passes see the same flags. A table with a single body marks it both
                // first and last.
                if (0 == i)
                {
                    int number_of_bodies = table.size();
                    int body_index = 0;
                    foreach (FOTableBody fotb in table)
                    {
                        fotb.is_first_body = false;
                        fotb.is_last_body = false;
                        if (0 == body_index) fotb.is_first_body = true;
                        if (body_index + 1 == number_of_bodies) fotb.is_last_body = true;
                        body_index++;
                    }
                }
                foreach (FOTableBody fotb in table)
                {
                    WriterFactory.write(adapter, stack, tstack, fotb, add_objects, pass_for_childs);
                }
                if (null != footer)
                {
                    WriterFactory.write(adapter, stack, tstack, footer, add_objects, pass_for_childs);
                }
            }
            tstack.pop();
            // The table's own borders are written after all child content, in the allocation
            // transform only.
            if (!BorderEval.getIsBackgroundOnly(stack, table))
                adapter.writeBorders(stack, tstack, table, add_objects);
            tstack.pop(); //Allocation
        }

        /// <summary>
        /// Merges the header's last row with the first body's first row. It does nothing when there
        /// is no header, when borders are separate or when there are no bodies.
        /// </summary>
        private void mergeBorderOnHeader(RenderingContext rc, FOTable table, FOTableHeader header)
        {
            if (null == header || null == table) return;
            if (!table.getBordersAreCollapsed()) return;
            if (table.empty()) return;
            FOTableBody body = table.first();
            // The first body is also the last only when the table has exactly one body.
            bool lower_is_last = table.size() == 1;
            merge_borders_on_two_parts(rc, table, header, body, lower_is_last, table.getRTL());
        }

        /// <summary>
        /// Builds a rows-by-columns grid from header, body and footer rows, where each slot holds
        /// the cell covering it. For every occupied slot it sets that cell's below link for the
        /// column, and from its rightmost column its right neighbour.
        /// </summary>
        private void updateAdjacentCellPointers(FOTable table, FOTableHeader header, FOTableFooter footer)
        {
            ExtendedList<object> all_rows = new ExtendedList<object>();
            addRowsFromFragment(all_rows, header);
            foreach (FOTableBody fragment in table) addRowsFromFragment(all_rows, fragment);
            addRowsFromFragment(all_rows, footer);
            int highest_column_number = 0;
            // all_rows holds objects, and this loop casts each one to FOTableRow.
            foreach (FOTableRow fotr in all_rows) highest_column_number = Math.Max(highest_column_number, fotr.getHighestColumnNumberIncludingColspan());
            // When no row reports a column, no grid is built and no links or flags are reset.
            if (highest_column_number < 1) return; //empty table

            FOTableCell[,] cells = new FOTableCell[all_rows.size(), highest_column_number];
            bool[,] cells_occupied_already = new bool[all_rows.size(), highest_column_number];

            int rowNo = 0;
            foreach (FOTableRow row in all_rows)
            {
                foreach (FOTableCell cell in row)
                {
                    // Rendered-already state is cleared for every cell, so each write starts
                    // fresh.
                    cell.top_border_rendered_already = false;
                    cell.left_border_rendered_already_across_n_rows = 0;
                    int ln = cell.getColumnNumberLowestZeroBased();
                    int hn = cell.getColumnNumberHighestZeroBased();
                    // A cell at row 2 with rowspan 3 over columns 1..2 fills slots [2..4, 1..2].
                    // Rows past the last row are skipped, so a rowspan that runs off the table is
                    // clipped.
                    for (int rowspan_index = cell.getRowspan(), rowspan_element = 0; rowspan_element < rowspan_index; rowspan_element++)
                    {
                        for (int columnNumber = ln; columnNumber <= hn; columnNumber++) if (rowNo + rowspan_element < all_rows.size()) cells[rowNo + rowspan_element, columnNumber] = cell;
                    }
                    // The cell's below links are initialised before the second loop sets them.
                    cell.initialiseCellsBelow();
                }
                rowNo++;
            }
            // This map records, for each cell, the columns already linked downward. Rows are
            // scanned top-down, so each column's link is made from the cell's top row only, and
            // the later rows of a rowspan are skipped.
            ExtendedMap<FOTableCell, ExtendedList<int>> cells_down = new ExtendedMap<FOTableCell, ExtendedList<int>>();
            for (int row = 0; row < all_rows.size(); row++)
            {
                for (int column = 0; column < highest_column_number; column++)
                {
                    FOTableCell cell = cells[row, column];
                    if (null == cell) continue;
                    bool noFurtherConnections = false;
                    if (cells_down.ContainsKey(cell))
                    {
                        ExtendedList<int> existing_columns = cells_down.get(cell);
                        if (existing_columns.contains(column)) noFurtherConnections = true; else existing_columns.push_back(column);
                    }
                    else
                    {
                        ExtendedList<int> new_columns = new ExtendedList<int>();
                        new_columns.push_back(column);
                        cells_down.Add(cell, new_columns);
                    }
                    if (!noFurtherConnections)
                    {
                        int rowspan = cell.getRowspan();
                        // The below link is indexed from the cell's own first column. A cell
                        // starting at column 2, seen in column 3, uses offset 1.
                        int row_offset = column - cell.getColumnNumberLowestZeroBased();
                        // cells[row + rowspan, column] is the slot just under the cell's bottom
                        // row. A cell reaching the last row gets no below link for that column.
                        if (row + rowspan < all_rows.size()) cell.setCellBelow(row_offset, cells[row + rowspan, column]);
                    }
                    // The right link is made only from the cell's rightmost column, and this check
                    // runs for each row the cell covers.
                    if (column == cell.getColumnNumberHighestZeroBased()) if (column + 1 < highest_column_number)
                        {
                            FOTableCell neighbour = cells[row, column + 1];
                            if (null != neighbour)
                                if (cell.getColumnNumberHighestZeroBased() + 1 == neighbour.getColumnNumberLowestZeroBased()) cell.setCellOnRight(neighbour);
                        }
                }
            }
        }

        /// <summary>
        /// Appends each row of the fragment in order; a null header or footer adds nothing.
        /// </summary>
        private void addRowsFromFragment(ExtendedList<object> all_rows, FOTableBody fragment)
        {
            if (null == fragment) return;
            foreach (FOTableRow row in fragment) all_rows.push_back(row);
        }

        /// <summary>
        /// Merges the last body with the footer. The lower part is always passed as last, because
        /// the footer follows every body.
        /// </summary>
        private void mergeBorderOnFooter(RenderingContext rc, FOTable table, FOTableFooter footer)
        {
            if (null == footer || null == table) return;
            if (!table.getBordersAreCollapsed()) return;
            if (table.empty()) return;
            FOTableBody body = table.last();
            bool rtl = table.getRTL();
            merge_borders_on_two_parts(rc, table, body, footer, true, rtl);
        }

        /// <summary>
        /// Takes the cells ending in the upper part's last row and the cells starting in the lower
        /// part's first row. If either part, either cell list or either boundary row is null, it
        /// returns without merging.
        /// </summary>
        private void merge_borders_on_two_parts(RenderingContext rc, FOTable table, FOTableBody upper_body, FOTableBody lower_body, bool lower_is_last_body, bool rtl)
        {
            if (null == upper_body || null == lower_body) return;
            ExtendedList<FOTableCell> upper_cells = upper_body.getCellsEndingInLastRow();
            ExtendedList<FOTableCell> lower_cells = lower_body.getCellsStartingInFirstRow();
            if (null == upper_cells || null == lower_cells) return;
            FOTableRow upper_row = upper_body.getLastRow();
            FOTableRow lower_row = lower_body.getFirstRow();
            if (null == upper_row || null == lower_row) return;

            if (rtl)
            {
                // The resolver is built with the lower part as its body, and the right-to-left or
                // left-to-right resolver is chosen by the rtl flag.
                CollapsedBorderResolverRTL cbr = new CollapsedBorderResolverRTL(rc, table, lower_body);
                // merge first or second body, as we only render one set of headers and footers
                cbr.collapse_merging_two_parts(upper_body, lower_body, upper_row, lower_row, upper_cells, lower_cells, lower_is_last_body, rtl);
            }
            else
            {
                CollapsedBorderResolverLTR cbr = new CollapsedBorderResolverLTR(rc, table, lower_body);
                // merge first or second body, as we only render one set of headers and footers
                cbr.collapse_merging_two_parts(upper_body, lower_body, upper_row, lower_row, upper_cells, lower_cells, lower_is_last_body, rtl);
            }
        }

        /// <summary>
        /// Same grid and below links as updateAdjacentCellPointers. The link stored through
        /// setCellOnRight instead points to the cell in the next lower column.
        /// </summary>
        private void updateAdjacentCellPointersRTL(FOTable table, FOTableHeader header, FOTableFooter footer)
        {
            ExtendedList<object> all_rows = new ExtendedList<object>();
            addRowsFromFragment(all_rows, header);
            foreach (FOTableBody fragment in table) addRowsFromFragment(all_rows, fragment);
            addRowsFromFragment(all_rows, footer);
            int highest_column_number = 0;
            foreach (FOTableRow fotr in all_rows) highest_column_number = Math.Max(highest_column_number, fotr.getHighestColumnNumberIncludingColspan());
            if (highest_column_number < 1) return; //empty table

            FOTableCell[,] cells = new FOTableCell[all_rows.size(), highest_column_number];
            bool[,] cells_occupied_already = new bool[all_rows.size(), highest_column_number];

            int rowNo = 0;
            foreach (FOTableRow row in all_rows)
            {
                foreach (FOTableCell cell in row)
                {
                    cell.top_border_rendered_already = false;
                    cell.left_border_rendered_already_across_n_rows = 0;
                    int ln = cell.getColumnNumberLowestZeroBased();
                    int hn = cell.getColumnNumberHighestZeroBased();
                    for (int rowspan_index = cell.getRowspan(), rowspan_element = 0; rowspan_element < rowspan_index; rowspan_element++)
                    {
                        for (int columnNumber = ln; columnNumber <= hn; columnNumber++) if (rowNo + rowspan_element < all_rows.size()) cells[rowNo + rowspan_element, columnNumber] = cell;
                    }
                    cell.initialiseCellsBelow();
                }
                rowNo++;
            }
            ExtendedMap<FOTableCell, ExtendedList<int>> cells_down = new ExtendedMap<FOTableCell, ExtendedList<int>>();
            for (int row = 0; row < all_rows.size(); row++)
            {
                for (int column = 0; column < highest_column_number; column++)
                {
                    FOTableCell cell = cells[row, column];
                    if (null == cell) continue;
                    bool noFurtherConnections = false;
                    if (cells_down.ContainsKey(cell))
                    {
                        ExtendedList<int> existing_columns = cells_down.get(cell);
                        if (existing_columns.contains(column)) noFurtherConnections = true; else existing_columns.push_back(column);
                    }
                    else
                    {
                        ExtendedList<int> new_columns = new ExtendedList<int>();
                        new_columns.push_back(column);
                        cells_down.Add(cell, new_columns);
                    }
                    if (!noFurtherConnections)
                    {
                        int rowspan = cell.getRowspan();
                        int row_offset = column - cell.getColumnNumberLowestZeroBased();
                        if (row + rowspan < all_rows.size()) cell.setCellBelow(row_offset, cells[row + rowspan, column]);
                    }
                    // Runs from the cell's lowest column and looks at column - 1. A neighbour
                    // qualifies only if it ends at the column just before this cell starts.
                    if (column == cell.getColumnNumberLowestZeroBased())
                        if (column - 1 >= 0)
                        {
                            FOTableCell neighbour = cells[row, column - 1];
                            if (null != neighbour)
                                if (cell.getColumnNumberLowestZeroBased() - 1 == neighbour.getColumnNumberHighestZeroBased()) cell.setCellOnRight(neighbour); // only difference with the LR version is in this cell
                        }
                }
            }
        }
    }
}
