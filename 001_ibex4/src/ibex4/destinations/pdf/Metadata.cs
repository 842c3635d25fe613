/*
 * Stream dictionary whose makePDFObjects queues the object itself, wrapped as one RenderedObject,
 * for output.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    using RenderingContext = ibex4.renderer.RenderingContext;

	internal class Metadata : PDFDictionaryWithStream
	{
		public Metadata(int number, bool never_compress) : base(number, never_compress)
		{
		}

		public virtual void makePDFObjects(RenderingContext rc, ExtendedList<object> objs)
		{
			objs.push_back(new RenderedObject(rc, this));
		}
	}
}
