/*
 * Footnote anchors reuse the inline marker rules but answer false to all three whitespace and
 * spacing questions, so they are never collapsed away or have their spaces suppressed; they still
 * inherit the marker's permission to take space-start and space-end.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.layout;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceInlineStartMarkerFootnoteAnchor
    /// </summary>
    class FootnoteAnchorPlacerBehaviour : InlineMarkerPlacerBehaviour {

        public override bool getIsSuppressedByWhiteSpaceCollapse (FOLine currentLine, InlineLevelNode word) {
            return false;
        }

        public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block,
                InlineLevelNode word) {
            return false;  /* we don't want it to force a new line. */
        }

        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word) {
            return false;
        }
    }
}
