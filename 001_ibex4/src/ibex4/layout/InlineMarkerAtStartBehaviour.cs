/*
 * Abstract start-marker rules built on InlineMarkerPlacerBehaviour: start markers never block the
 * creation of a new line, and the white-space-collapse check returns false on every path.
 */
using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for start marker
    /// </summary>
    abstract class InlineMarkerAtStartBehaviour : InlineMarkerPlacerBehaviour {

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine,
                                                            ibex4.formattingobjects.inline.InlineLevelNode word) {
            // A null line yields false before any parent block is read.
            if (currentLine==null) {
                return false;
            }
            // The cast assumes the line's parent is an FOBlock; any other parent type throws
            // InvalidCastException.
            FOBlock block = (FOBlock)currentLine.getParent();

            eWhitespaceCollapse whitespaceCollapse = block.getWhitespaceCollapse();
            if (eWhitespaceCollapse.collapse == whitespaceCollapse) {
                if (getStartOrEndMarkerIsRetained(word)) {
                    return false;
                }
                    return false;
            }
            return false;
        }

        public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block,
                                                                ibex4.formattingobjects.inline.InlineLevelNode word) {
            return false;
        }
    }
}
