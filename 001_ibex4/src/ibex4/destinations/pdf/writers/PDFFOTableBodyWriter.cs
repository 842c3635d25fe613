/*
 * Writes a table body to the PDF output. It first collects the body's IDs and index keys, then
 * pushes an allocation transform and a content transform. Next it marks which of its rows open or
 * close the whole table, passes the row collection to the writer factory, and pops both transforms
 * in reverse order.
 */
namespace ibex4.destinations.pdf.writers
{
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.formattingobjects.tables;
    using ibex4.interfaces;

    internal class PDFFOTableBodyWriter : IDCollector, IPDFWriter
    {
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
        {
            FOTableBody fo = obj as FOTableBody;
            if (fo == null) return;

            this.collectIdsAndIndexKeys(adapter, stack, tstack, fo, add_objects);

            tstack.push(TransformationHelper.makeAllocationTransform(tstack, fo));
            tstack.push(TransformationHelper.makeContentTransform(tstack, fo));
            
            if (!fo.empty())
            {
                // set first and last row attributes
                int size = fo.size();
                int i = 0;
                // Both flags are cleared on every row first, so a row keeps only what this write
                // sets: is_first_row goes to index 0 of a first body, and is_last_row to index
                // size-1 of a last body. For example, three rows in a body that is both first and
                // last gives row 0 first, row 2 last and row 1 neither.
                foreach (FOTableRow row in fo)
                {
                    row.is_first_row = false;
                    row.is_last_row = false;
                    if (fo.is_first_body)
                    {
                        if (i == 0)
                        {
                            row.is_first_row = true;
                        }
                    }
                    if (fo.is_last_body)
                    {
                        if (i + 1 == size)
                        {
                            row.is_last_row = true;
                        }
                    }
                    i++;
                }
            }
            // The rows are written while both transforms are still on the stack, so their
            // positions are relative to this body's content area.
            WriterFactory.writeEnumerable(adapter, stack, tstack, fo.getRowCollection(), add_objects, pass_type);
            // The two pops balance the two pushes above; a missing pop would shift every later
            // object drawn through tstack.
            tstack.pop();
            tstack.pop();
        }
    }
}
