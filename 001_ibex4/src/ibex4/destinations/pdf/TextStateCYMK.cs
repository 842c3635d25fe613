/*
 * A text state whose colour setters write CMYK fill and stroke operators.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf {
	class TextStateCYMK : TextState {

		public TextStateCYMK(): base(ColorIndependentCodes.SET_NON_STROKING_CMYK, ColorIndependentCodes.SET_STROKING_CMYK) { }


	}

}
