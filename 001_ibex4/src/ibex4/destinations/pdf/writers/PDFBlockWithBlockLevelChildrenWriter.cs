/*
 * Draws a block whose children are block-level to the PDF output, using the same nesting of
 * allocation and content transforms as the other block writers. Background and borders are drawn
 * only when the block generates areas other than its children. Descendant floats are written only
 * when the block is itself a reference area.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf.writers
{

internal class PDFBlockWithBlockLevelChildrenWriter : IDCollector, IPDFWriter
{
	/// <summary>
	/// One shared instance is built eagerly and returned by getInstance; the protected constructor
	/// still allows subclasses.
	/// </summary>
	static PDFBlockWithBlockLevelChildrenWriter _instance = new PDFBlockWithBlockLevelChildrenWriter();
	protected PDFBlockWithBlockLevelChildrenWriter(){}
	
	public static PDFBlockWithBlockLevelChildrenWriter getInstance(){
		return _instance;
	}
	
	public virtual void write(WriterAdapter adapter,
			AreaStack stack, TransformationStack tstack,
                   object obj, bool add_objects, epass_type pass_type) {

		if (!(obj is BlockWithBlockLevelChildren)) {
			return;
		}

		BlockWithBlockLevelChildren block = (BlockWithBlockLevelChildren) obj;
		collectIdsAndIndexKeys(adapter, stack, tstack, block, add_objects);

		tstack.push(TransformationHelper.makeAllocationTransform(tstack, block));

		// A block that produces nothing but its children paints no background here, and the same
		// test guards the borders below.
		if (block.getGeneratesAnyAreasOtherThanChildren()) {
			adapter.writeBackground(stack, tstack, block, true, add_objects);
		}

		tstack.push(TransformationHelper.makeContentTransform(tstack, block));

		WriterFactory.writeEnumerable(adapter, stack, tstack, block, add_objects, pass_type);
		
		// Only a reference area owns the floats that descend from it, so other blocks leave those
		// floats to an ancestor.
		if (block is AReferenceArea) {
            WriterFactory.writeGenericList(adapter, stack, tstack, block.getFloatsDescendantFromThisRefArea(), add_objects, pass_type);
		}

		tstack.pop();

		if (block.getGeneratesAnyAreasOtherThanChildren()) {
			adapter.writeBorders(stack, tstack, block, add_objects);
		}

		tstack.pop();				
	}

}

}
