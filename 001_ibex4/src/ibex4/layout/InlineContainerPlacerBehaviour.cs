/*
 * Keeps an inline container from being removed by white-space collapse or having its spaces
 * suppressed near the preceding word's right margin; space-start and space-end stay at the
 * PlacerBehaviour default of false.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for FOInlineContainer
    /// </summary>
    class InlineContainerPlacerBehaviour : PlacerBehaviour {

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine,
                                                                InlineLevelNode word) {
            return false;
        }

        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine,
                                                                InlineLevelNode word) {
            return false;
        }
    }
}
