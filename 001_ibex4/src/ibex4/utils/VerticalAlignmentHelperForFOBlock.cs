/*
 * Applies the vertical-align attribute to an FOBlock that is a reference area, aligning its
 * formatted lines and nested blocks.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.utils
{
internal class VerticalAlignmentHelperForFOBlock : Aligner
{
	public void align(FOBlock block){
		//Only rel-block-area pertains to the vertical-align property
		
		if (!(block is ibex4.interfaces.AReferenceArea))
		{
			return;
		}

        string align = block.get((short)((int)attribute_names.VERTICAL_ALIGN)).getString(block);

		// Unlike the helper for blocks with block-level children, this does not return early for
		// an empty block.
		alignCollection(block, align, block.getFormattedLinesAndBlocksEnumerator());
	}
}

}
