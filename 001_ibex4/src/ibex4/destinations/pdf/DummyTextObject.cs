/*
 * A Run whose only job is to report one font handle. getFonts looks up the logical font for that
 * handle and stores it in the caller's map, keyed by itself. Unassigned handles and fonts the
 * context cannot find add nothing.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf {

	internal class DummyTextObject : Run {

		public DummyTextObject(float fnt_size, int font_handle) : 
		base(fnt_size, font_handle, 0) {
			fontHandle = font_handle;
		}

		public override int getFirstFontHandle() {          
			return fontHandle;
		}


		public override void getFonts(RenderingContext rc, ExtendedMap<object, object> putHere)
		{
			if (fontHandle != FONT_HANDLE_UNASSIGNED) {

				ILogicalFontRO lf = rc.getFont(fontHandle);

				if (lf != null) {
					putHere[lf] = lf;
				}

			}

		}


	}


}
