using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf {
	/**
	 * Instantiates a NamedExtendedGraphicsState from which are read alpha values for
	 * either stroking or non stroking.  This is a simple means of creating extended
	 * graphics states which may be added to the Catalog, but wrapped in RenderedObjects. 
	 */
	internal class GStateForSettingAlpha : NamedExtendedGraphicsState {
		/** the alpha value, 0 to 255. */
		private int _alpha;
		/// <summary>
		/// Opacity is scaled from 0..255 to 0..1, so 255 gives 1.0 and 128 gives about 0.502.
		/// Values outside 0..255 are not clamped here.
		/// </summary>
		public GStateForSettingAlpha(int sequenceForName, int alpha, bool stroking) : base(sequenceForName) {
			_alpha = alpha;
			// CA sets the opacity for stroking operations and ca sets it for non-stroking ones.
			// Only one of the two is written.
			if (stroking) {
				addEntry(Names.CA, new PrimitiveFloat(_alpha / 255f));
			}
			else {
				addEntry(Names.ca, new PrimitiveFloat(_alpha / 255f));
			}
		}

		public virtual void MakePDFObjects(RenderingContext rc, ExtendedList<object> objs) {
			objs.push_back(new RenderedObject(rc, this));
		}
	}
}
