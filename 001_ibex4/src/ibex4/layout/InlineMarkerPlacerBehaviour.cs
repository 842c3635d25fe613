/*
 * Shared base for inline marker behaviours. A marker blocks a new line only when it makes no marks
 * and carries no suppress-at-line-break property, and markers may carry space-start and space-end.
 * The protected helper treats a start or end marker as retained if it has suppress-at-line-break,
 * makes marks or has any keep attributes.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.layout {
    abstract class InlineMarkerPlacerBehaviour : PlacerBehaviour {

        public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block,
                                                               InlineLevelNode word) {
            // word must be an InlineMarker; any other node throws InvalidCastException.
            InlineMarker inlineMarker = (InlineMarker)word;
            return !inlineMarker.getMakesMarks() && !inlineMarker.GetHasProperty(PropertyConstants.SUPPRESS_AT_LINE_BREAK);
        }

        /* this is because of how inline-progression-dimension's are (in
         * the case of multiple lines formatted). */
        public override bool getElementCanHaveSpaceStartAndEnd() {
            return true;
        }

        protected bool getStartOrEndMarkerIsRetained(InlineLevelNode word) {
            if (word.GetHasProperty(PropertyConstants.SUPPRESS_AT_LINE_BREAK)) {
                return true;
            }
            if (word.getMakesMarks()) {
                return true;
            }
            if (word.getHasAnyKeepAttributes()) {
                return true;
            }
            return false;
        }
    }
}
