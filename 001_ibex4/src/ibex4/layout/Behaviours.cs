/*
 * Holds one shared instance of each PlacerBehaviour subclass as a public static field, created
 * once when the class is first used. Each concrete placer hands one of these to its base
 * constructor; for example, InlinePlacer takes inline and PageNumberPlacer takes pagenumber. The
 * placer then asks that object the yes-or-no questions that differ between kinds of inline
 * content. None of the behaviour classes here carry fields, so a single instance can serve every
 * placer at once.
 */
using ibex4.formattingobjects.inline;
using ibex4.layout;
namespace ibex4.layout {
    /// <summary>
    /// creates PlacementBehaviours
    /// </summary>
    sealed class Behaviours {

        /* each of these behaviours will be consumed (possibly shared) by the layout
         * classes that are based on the placer template pattern.
         */
        public static PlacerBehaviour wrapper_placeholder_inline =
                                                new WrapperPlaceholderInlineBehaviour();
        /// <summary>
        /// Plain PCDATAPlacerBehaviour keeps every PlacerBehaviour default; the citation,
        /// page-number and leader behaviours extend it.
        /// </summary>
        public static PlacerBehaviour pcdata = new PCDATAPlacerBehaviour();
        public static PlacerBehaviour focharacter = new FOCharacterPlacerBehaviour();
        public static PlacerBehaviour wordbreak = new PCDATAWordBreakPlacerBehaviour();
        public static PlacerBehaviour inline_start_marker_footnote_anchor =
                                                new FootnoteAnchorPlacerBehaviour();
        public static PlacerBehaviour inline = new InlinePlacerBehaviour();
        public static PlacerBehaviour inline_container = new InlineContainerPlacerBehaviour();
        public static PlacerBehaviour externalgraphic = new ExternalGraphicPlacerBehaviour();
        public static PlacerBehaviour pagenumber = new PageNumberPlacerBehaviour();
        public static PlacerBehaviour leader = new LeaderPlacerBehaviour();
        public static PlacerBehaviour pagenumbercitation = new PageNumberCitationPlacerBehaviour();
        public static PlacerBehaviour scalingvaluecitation = new ScalingValueCitationPlacerBehaviour();
        public static PlacerBehaviour pagenumbercitationlast = new PageNumberCitationLastPlacerBehaviour();
        /// <summary>
        /// Of the behaviours listed here, only this one answers true to getTerminatesLine.
        /// </summary>
        public static PlacerBehaviour linebreak = new PCDATALineBreakPlacerBehaviour();
        public static PlacerBehaviour floatanchor = new InlineFloatAnchorPlacerBehaviour();
        public static PlacerBehaviour bidi_override = new BidiOverridePlacerBehaviour();
        public static PlacerBehaviour custompagenumbercitation =
                              new CustomPageNumberCitationPlacerBehaviour();
        public static PlacerBehaviour custompagenumberoperationcitation =
                             new CustomPageNumberCitationOperationPlacerBehaviour();
        public static PlacerBehaviour bidi_control_code = new BidiControlCodePlacerBehaviour();
    }
}
