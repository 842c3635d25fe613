using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Writes an fo:list-block: its ids and index keys, its background, its list
	/// items (each written by its own writer inside the list block's content
	/// transform) and then its borders.
	/// </summary>
	internal class PDFFOListBlockWriter : PDFBlockWithBlockLevelChildrenWriter
	{
		public PDFFOListBlockWriter()
		{
		}

		public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			FOListBlock list_block = obj as FOListBlock;
			if (list_block == null || adapter == null)
			{
				return;
			}
			if (list_block.getIsLeadingPart() || !list_block.getHasBeenSplit())
			{
				adapter.getRC().incrementBlockElementWrittenCount();
			}
			base.write(adapter, stack, tstack, list_block, add_objects, pass_type);
		}
	}
}
