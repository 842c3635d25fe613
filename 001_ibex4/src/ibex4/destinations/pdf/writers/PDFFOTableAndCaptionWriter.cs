/*
 * Writes a table-and-caption object to PDF by collecting its ids and index keys, then pushing an
 * allocation transform and a content transform and writing the table and then the caption through
 * WriterFactory inside them.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.utils;

namespace ibex4.destinations.pdf.writers
{
	internal class PDFFOTableAndCaptionWriter : IDCollector, IPDFWriter
	{
		public void write(WriterAdapter adapter, AreaStack stack,TransformationStack tstack, object obj, bool add_objects, constants.epass_type pass_type)
		{

			ibex4.formattingobjects.tableandcaption.FOTableAndCaption block = (ibex4.formattingobjects.tableandcaption.FOTableAndCaption)obj;

			// A null obj casts to null and returns here before any transform is pushed; an object
			// of another type throws at the cast above.
			if (block == null)
			{
				return;
			}
			collectIdsAndIndexKeys(adapter, stack,tstack, block, add_objects);
			tstack.push(TransformationHelper.makeAllocationTransform(tstack, block));
			{
				tstack.push(TransformationHelper.makeContentTransform(tstack, block));
				{
					ibex4.formattingobjects.tables.FOTableCaption caption = block.getCaption();
					ibex4.formattingobjects.tables.FOTable table = block.getTable();
					if (table != null)
					{
						WriterFactory.write(adapter, stack, tstack, table, add_objects, pass_type);
					}
					if (caption != null)
					{
						WriterFactory.write(adapter, stack, tstack, caption, add_objects, pass_type);
					}
				}
				tstack.pop();
			}
			tstack.pop();
		}
	}
}
