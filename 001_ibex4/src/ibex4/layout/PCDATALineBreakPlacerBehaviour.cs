/*
 * Treats a line break as ending the line and never suppresses spaces near the preceding word's
 * margin. Under white-space collapse it drops the break when the current line is empty or begins
 * with whitespace.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceLineBreak
    /// </summary>
    class PCDATALineBreakPlacerBehaviour : PlacerBehaviour {

        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine,
                                                               InlineLevelNode word) {
            return false;
        }

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word) {
            if (currentLine == null) {
                return false;
            }
            FOBlock block=(FOBlock)currentLine.getParent();

            eWhitespaceCollapse whitespace_collapse = block.getWhitespaceCollapse();
            // Only collapse mode can remove the break; any other setting keeps it.
            if (eWhitespaceCollapse.collapse != whitespace_collapse) {
                return false;
            }

            if (currentLine.empty()) {
               return true;
            }

            // Only the first item decides: a line starting with a space drops the break even if
            // later items are text.
            InlineLevelNode start_marker = (InlineLevelNode)currentLine.first();

            if (start_marker.getIsWhitespace()) {
                return true;
            }
            return false;
        }

        public override bool getTerminatesLine() {
            return true;
        }

    }
}
