/*
 * Draws an FOBlock to the PDF output. It wraps the block's formatted lines and nested blocks in an
 * allocation transform and a content transform, painting the background and borders around them,
 * and counts each written block in the rendering context.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf.writers
{

internal class PDFFOBlockWriter : IDCollector, IPDFWriter {

    internal PDFFOBlockWriter(){}

    public virtual void write(WriterAdapter adapter,
            AreaStack stack, TransformationStack tstack,
                   object obj, bool add_objects, epass_type pass_type) {

        FOBlock block = (FOBlock)obj;
        // Returns early only when obj is null.
        if (block == null)
        {
            return;
        }

		collectIdsAndIndexKeys(adapter, stack, tstack, block, add_objects);

		tstack.push(TransformationHelper.makeAllocationTransform(tstack, block));
		adapter.writeBackground(stack, tstack, block, true, add_objects);
		
		RenderingContext rc = adapter.getRC();
        // A block that was split between areas is counted once, through its leading part, and a
        // block that was never split is counted whenever it is written.
        if (block.getIsLeadingPart() || !block.getHasBeenSplit())
        {
            rc.incrementBlockElementWrittenCount();
        }

		tstack.push(TransformationHelper.makeContentTransform(tstack, block));
		
		int count = block.getFormattedLinesAndBlocksCount();
		// Last-line-in-paragraph flags are set just before writing and only when the block has
		// lines or nested blocks; an empty block writes only its background and borders.
		if (count > 0){
			block.setLastLineInParagraphFlags();		
			WriterFactory.writeEnumerator(adapter, stack, tstack, block.getFormattedLinesAndBlocksEnumerator(), add_objects, pass_type);
		}
		
		tstack.pop();

		adapter.writeBorders(stack, tstack, block, add_objects);
		
		tstack.pop();
	}
	
}

}
