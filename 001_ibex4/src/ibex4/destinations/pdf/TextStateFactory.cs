/*
 * Picks the TextState for the document colour space. CMYK gets TextStateCYMK; RGB and every other
 * value get TextStateRGB.
 */
using ibex4.constants;

namespace ibex4.destinations.pdf {

	internal class TextStateFactory {

		private TextStateFactory(){
		}

		public static TextState make(eDocumentColorSpace space) {

			if (space == eDocumentColorSpace.RGB) { 
				return new TextStateRGB();
			}

			if (space == (eDocumentColorSpace.CMYK)) { 
				return new TextStateCYMK();
			}

			return new TextStateRGB();

		}

	}

}
