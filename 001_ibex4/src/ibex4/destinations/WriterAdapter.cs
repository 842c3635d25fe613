/*
 * Base type for an output destination. Concrete subclasses implement the abstract add methods,
 * which take each placed item together with its transform, z-index and an add_objects flag. The
 * shared writeBackground, writeBorders and writeHorizontalLine helpers pass this adapter, plus the
 * area and transformation stacks, to CommonBorderWriterImpl. The RenderingContext is supplied
 * once, at construction. Writers such as IDCollector reach it through getRC for settings, page
 * numbers and font handles.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.logical;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations
{
	/// <summary>
	/// WriterAdapter
	/// </summary>
	abstract class WriterAdapter
    {
        /// <summary>
        /// Assigned only by the constructor. Subclasses and getRC callers share this single context
        /// for the adapter's lifetime.
        /// </summary>
        protected RenderingContext _rc;

        public abstract PrimitiveDictionary getXObjectDictionary();
        /// <summary>
        /// IDCollector calls this before addEmptyTextObject, so an id that already has an empty
        /// text object does not get a second one.
        /// </summary>
        public abstract bool getEmptyTextObjectExistsForId(string id);
        public abstract void addEmptyTextObject(Transform transform, string id, Run textObject, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, ForwardReferenceObject forward, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, AbstractImageInvocation forward, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, PDFRect forward, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, PDFClippingRectPush push, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, PDFBlockContainerClippingRectPush push, int zindex, bool add_objects);
        public abstract void addObject(PDFClippingRectPop pop, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, PDFPath pop, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, StraightLine pop, int zindex, bool add_objects);
        public abstract void addObject(Transform transform, Run texto, int zindex, bool add_objects);
        public abstract void addDeferredLine(PDFDeferredLine line);
        public abstract bool getCreatePhysicalFontObject();

        protected WriterAdapter(RenderingContext rc)
        {
            _rc = rc;
        }

        public RenderingContext getRC()
        {
            return _rc;
        }

        /// <summary>
        /// Pure delegation: the shared implementation receives this adapter as its first argument
        /// so it can work with the destination.
        /// </summary>
        public void writeBackground(AreaStack stack, TransformationStack tstack, object obj, bool clip_background_images, bool add_objects)
        {
			CommonBorderWriterImpl.writeBackground(this,stack, tstack,obj,clip_background_images, add_objects);
        }

        public void writeBorders(AreaStack stack, TransformationStack tstack, object obj, bool add_objects)
        {
			CommonBorderWriterImpl.writeBorders(this,stack,tstack,obj,add_objects);
        }

        public void writeHorizontalLine(AreaStack stack, TransformationStack tstack, ObjectWithAttributes obj, bool add_objects)
        {
            CommonBorderWriterImpl.writeHorizontalLine(this, stack, tstack, obj, add_objects);
        }
    }
}
