/*
 * Marks bidi-override content as never removed by white-space collapse; every other answer comes
 * from the PlacerBehaviour defaults.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceBidiOverride
    /// </summary>
    class BidiOverridePlacerBehaviour : PlacerBehaviour {

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine,
                                                                InlineLevelNode word) {
            return false;
        }
    }
}
