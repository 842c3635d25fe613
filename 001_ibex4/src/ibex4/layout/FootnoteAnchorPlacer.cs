using ibex4.formattingobjects.inline;

namespace ibex4.layout {
    /// <summary>
    /// Concrete class for placing footnotes
    /// </summary>
    class FootnoteAnchorPlacer : AbstractInlinePlacer {

        /// <summary>
        /// Used for FootnoteAnchor objects; FOInlineFootnoteAnchor gets an InlinePlacer instead.
        /// </summary>
        public FootnoteAnchorPlacer() : base(Behaviours.inline_start_marker_footnote_anchor) {

        }  
    }
}
