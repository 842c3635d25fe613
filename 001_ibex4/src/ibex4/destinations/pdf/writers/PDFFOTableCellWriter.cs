/*
 * Writes a table cell to the PDF output once per pass type. The background pass first resolves a
 * transparent cell background from the nearest non-transparent ancestor and then draws it. The
 * normal pass collects IDs and index keys and writes the cell's children and floats. The borders
 * pass draws only the borders. Every pass pushes the cell's allocation transform and pops it at
 * the end; the normal pass also pushes and pops a content transform inside it.
 */
namespace ibex4.destinations.pdf.writers
{
    using ibex4.collections;
    using ibex4.color;
    using ibex4.constants;
    using ibex4.formattingobjects;
    using ibex4.formattingobjects.tables;
    using ibex4.interfaces;
    using ibex4.properties;

    internal class PDFFOTableCellWriter : IDCollector, IPDFWriter
    {
        /// <summary>
        /// Property id used both to read and to write the background colour on cells, rows, bodies,
        /// columns and the table.
        /// </summary>
        private const short BGCOLOR = 27;

        /// <summary>
        /// Single shared instance; the constructor is protected, so callers use getInstance.
        /// </summary>
        private static PDFFOTableCellWriter _instance = new PDFFOTableCellWriter();

        protected PDFFOTableCellWriter()
        {
        }
        public static PDFFOTableCellWriter getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Resolves a transparent cell background by walking outward in order: row, then body, then
        /// the column at the cell's lowest start column, then the table. The first non-transparent
        /// colour found is written onto the cell as its own attribute. If the cell's colour is null
        /// or not transparent, nothing is copied.
        /// </summary>
        private void updateBackgroundColor(FOTableCell cell)
        {
            Property prop = cell.get(BGCOLOR);
            FOColour colr = prop.getColor(cell);
            if (colr != null)
            {
                // Only a transparent cell colour starts the search; any opaque cell colour wins
                // over every ancestor.
                if (colr.getIsTransparent())
                {
                    bool found = false;
                    FOTableRow row = cell.getParentAsRowOrNull();
                    if (row != null)
                    {
                        colr = row.get(BGCOLOR).getColor(row);
                        if (!colr.getIsTransparent())
                        {
                            cell.setAttribute(BGCOLOR, colr);
                            found = true;
                        }
                        else
                        {
                            // The row's parent is cast to a body, so a row held directly by some
                            // other parent type throws here.
                            FOTableBody body = (FOTableBody)row.getParent();
                            if (body != null)
                            {
                                colr = body.get(BGCOLOR).getColor(body);
                                if (!colr.getIsTransparent())
                                {
                                    cell.setAttribute(BGCOLOR, colr);
                                    found = true;
                                }
                                else
                                {
                                    // A spanning cell takes its inherited colour from its first
                                    // (lowest) column only.
                                    int column_index_zerobased = cell.getColumnNumberLowestZeroBased();
                                    FOTable tab = (FOTable)body.getParent();
                                    ExtendedList<object> cols = tab.getColumns();
                                    // if table has columns for row and column widths
                                    if (cols != null && cols.Count > column_index_zerobased)
                                    {
                                        FOTableColumn col = (FOTableColumn)cols[column_index_zerobased];
                                        colr = col.get(BGCOLOR).getColor(col);
                                        if (!colr.getIsTransparent())
                                        {
                                            cell.setAttribute(BGCOLOR, colr);
                                            found = true;
                                        }
                                    }
                                    if (!found)
                                    {
                                        if (tab != null)
                                        {
                                            colr = tab.get(BGCOLOR).getColor(tab);
                                            if (!colr.getIsTransparent())
                                            {
                                                cell.setAttribute(BGCOLOR, colr);
                                                found = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Background traits are recalculated on every call, including when no colour was
            // copied onto the cell.
            cell.calcBackgroundTraits();
        }

        public void write(
            WriterAdapter adapter,
            AreaStack stack,
            TransformationStack tstack,
            object obj,
            bool add_objects,
            epass_type pass_type)
        {
            if (!(obj is FOTableCell)) return;

            FOTableCell c = (FOTableCell)obj;

            if (pass_type == epass_type.table_backgrounds_only)
            {
                this.updateBackgroundColor(c);
            }
            if (pass_type == epass_type.normal)
            {
                this.collectIdsAndIndexKeys(adapter, stack, tstack, c, add_objects);
            }

            // The allocation transform is pushed for all three passes and popped after the switch.
            tstack.push(TransformationHelper.makeAllocationTransform(tstack, c));

            switch (pass_type)
            {
                case epass_type.table_backgrounds_only:
                    adapter.writeBackground(stack, tstack, c, true, add_objects);
                    break;
                case epass_type.normal:
                    // Only the normal pass needs the content transform, because only that pass
                    // writes children positioned inside the cell's content area.
                    tstack.push(TransformationHelper.makeContentTransform(tstack, c));
                    WriterFactory.writeEnumerable(adapter, stack, tstack, c, add_objects, pass_type);
                    // Floats whose reference area is this cell are written after the cell's direct
                    // children.
                    WriterFactory.writeGenericList(adapter, stack, tstack, c.getFloatsDescendantFromThisRefArea(), add_objects, pass_type);
                    tstack.pop();
                    break;
                case epass_type.table_borders_only:
                    adapter.writeBorders(stack, tstack, c, add_objects);
                    break;
            }
            tstack.pop();
        }
    }
}
