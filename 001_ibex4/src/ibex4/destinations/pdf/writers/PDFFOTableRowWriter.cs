/*
 * Writes a table row by collecting its IDs and index keys, pushing its allocation and content
 * transforms, and writing each cell through the writer factory with the same pass type. It then
 * pops both transforms in reverse order.
 */
namespace ibex4.destinations.pdf.writers
{
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.formattingobjects.tables;
    using ibex4.interfaces;

    internal class PDFFOTableRowWriter : IDCollector, IPDFWriter
    {
        private static PDFFOTableRowWriter _instance = new PDFFOTableRowWriter();
        private PDFFOTableRowWriter()
        {
        }
        public static PDFFOTableRowWriter instance()
        {
            return _instance;
        }

        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
        {
            if (!(obj is FOTableRow)) return;

            FOTableRow fo = (FOTableRow)obj;

            this.collectIdsAndIndexKeys(adapter, stack, tstack, fo, add_objects);

            tstack.push(TransformationHelper.makeAllocationTransform(tstack, fo));
            tstack.push(TransformationHelper.makeContentTransform(tstack, fo));

            // Each cell goes through WriterFactory.write rather than straight to the cell writer,
            // so the factory chooses the writer for the cell object.
            foreach (FOTableCell c in fo)
            {
                WriterFactory.write(adapter, stack, tstack, c, add_objects, pass_type);
            }
            tstack.pop();
            tstack.pop();
        }
    }
}
