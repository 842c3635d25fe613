/*
 * Applies the vertical-align attribute to a block with block-level children by passing its
 * children to the inherited aligner. This happens only when the block is a reference area.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.utils
{

internal class VerticalAlignmentHelperForBlockWithBlockLevelChildren : Aligner
{
	public void align(BlockWithBlockLevelChildren block_w_block_level_children){
		//Only rel-block-area pertains to the vertical-align property
		
		if (!(block_w_block_level_children is ibex4.interfaces.AReferenceArea))
		{
			return;
		}
		// An empty block has nothing to align.
		if (block_w_block_level_children.empty()){
			return;
		}
        string align = block_w_block_level_children.get((short)((int)attribute_names.VERTICAL_ALIGN)).getString(block_w_block_level_children);
		
		// The attribute string and the block's own child enumerator go to alignCollection.
		alignCollection(block_w_block_level_children, align, block_w_block_level_children.GetEnumerator());
	}
}

}
