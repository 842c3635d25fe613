/*
 * Draws a block-container area to the PDF output. It records the container's ids and index keys,
 * then pushes an allocation transform and paints the background. Next it pushes a content
 * transform, starts clipping, and writes the children followed by the floats that descend from
 * this reference area. It then stops clipping, pops the content transform, draws the borders and
 * pops the allocation transform, so the two transform pushes are nested and balanced.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf.writers
{

internal class PDFBlockContainerWriter : IDCollector, IPDFWriter
{
    public void write(WriterAdapter adapter,
            AreaStack stack, TransformationStack tstack,
                   object obj, bool add_objects, epass_type pass_type)
    {
        // Any object that is not an FOBlockContainer is skipped before anything is pushed, so the
        // transform stack stays unchanged.
        if (!(obj is FOBlockContainer))
        {
			return;
		}
        FOBlockContainer block_container = (FOBlockContainer)obj;
		collectIdsAndIndexKeys(adapter, stack, tstack, block_container, add_objects);

		tstack.push(TransformationHelper.makeAllocationTransform(tstack, block_container));

		adapter.writeBackground(stack, tstack, block_container, true, add_objects);
		
		tstack.push(TransformationHelper.makeContentTransform(tstack, block_container));

		ClippingHelper.startClipping(adapter, tstack, block_container, add_objects);

		WriterFactory.writeEnumerable(adapter, stack, tstack, block_container, add_objects, pass_type);
				
        // Floats are written after the normal children, and inside the same clip and content
        // transform.
        ExtendedList<object> floats = block_container.getFloatsDescendantFromThisRefArea();
        if (!ExtendedList<object>.empty(floats))
        {
            WriterFactory.writeGenericList(adapter, stack, tstack, floats, add_objects, pass_type);
		}
		
		ClippingHelper.stopClipping(adapter, tstack, block_container, add_objects);
		
		// The content transform is popped before the borders, so the borders use the allocation
		// transform pushed first.
		tstack.pop();

		adapter.writeBorders(stack, tstack, block_container, add_objects);

		tstack.pop();				
	}

}

}
