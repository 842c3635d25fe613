/*
 * Answers false to the white-space-collapse question and to the right-margin space-suppression
 * question for bidi control codes; its other answers are the PlacerBehaviour defaults.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceBidiControlCode
    /// </summary>
    class BidiControlCodePlacerBehaviour : PlacerBehaviour {

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine,
                                                                  InlineLevelNode word) {
            return false;
        }

        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word) {
            return false;
        }
    }
}
