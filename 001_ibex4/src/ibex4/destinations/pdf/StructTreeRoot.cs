using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf {
	/*
	 * Basic handling for the structure tree.  For tagged PDF.
	 */
	internal class StructTreeRoot : PDFDictionaryWithStream {
		/// <summary>
		/// Wrapped as a single RenderedObject so it can be emitted like other catalog objects.
		/// </summary>
		public StructTreeRoot(int number, bool never_compress)
			: base(number, never_compress) { }

		public virtual void makePDFObjects(RenderingContext rc, ExtendedList<object> objs) {
			objs.push_back(new RenderedObject(rc, this));
		}
	}
}
