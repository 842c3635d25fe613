/*
 * Leaders extend the PCDATA behaviour, may carry space-start and space-end, and ask the placer to
 * try shrinking their width.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceLeader
    /// </summary>
    class LeaderPlacerBehaviour : PCDATAPlacerBehaviour {

        public override bool getElementCanHaveSpaceStartAndEnd() {
            return true;
        }

        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine,
                                                               InlineLevelNode word) {

            if (currentLine==null || currentLine.empty()) {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Of the behaviours held in Behaviours, only this one answers true here.
        /// </summary>
        public override bool getShouldTryShrinkingWidth() {
            return true;
        }
    }
}
