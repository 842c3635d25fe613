/*
 * Base of the behaviour objects that placers query. Each virtual question returns false here, and
 * subclasses override only the questions where their kind of content differs.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.layout {
    /// <summary>
    /// abstract behaviours associated with Placers
    /// </summary>
    abstract class PlacerBehaviour {

        public virtual bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine,
                                                                    InlineLevelNode word) {
            return false;
        }

        public virtual bool getPlacingAFloatAnchor() {
            return false;
        }

        public virtual bool getElementCanHaveSpaceStartAndEnd() {
            return false;
        }

        public virtual bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine,
                                                                    InlineLevelNode word) {
            return false;
        }
                                                                
        /// <summary>
        /// Returning true marks content that ends the current line, as
        /// PCDATALineBreakPlacerBehaviour does.
        /// </summary>
        public virtual bool getTerminatesLine() {
            return false;
        }
        
        public virtual bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block,
                                                                    InlineLevelNode word) {

            return false;
        }
        
        public virtual bool getShouldTryShrinkingWidth() {
            return false;
        }

        /// <summary>
        /// Protected, so only subclasses, such as the shared instances in Behaviours, create
        /// behaviours.
        /// </summary>
        protected PlacerBehaviour() {

        }
    }
}
