/*
 * Text state using the RGB colour operator codes, starting with black as its default colour.
 */
using ibex4.color;
using ibex4.renderer;

namespace ibex4.destinations.pdf {
    internal class TextStateRGB: TextState {
        public TextStateRGB() : base(ColorIndependentCodes.SET_NON_STROKING_RGB, ColorIndependentCodes.SET_STROKING_RGB_CR) {
            setDefaultColor(ColorFactory.make("black"));
        }
    }
}
