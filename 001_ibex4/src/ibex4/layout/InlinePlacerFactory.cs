using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.logical;

namespace ibex4.layout {
    /// <summary>
    /// Factory class to return instance of Placer related to object being placed
    /// </summary>
    abstract class InlinePlacerFactory {

        /// <summary>
        /// Returns a Placer based on the type of object being passed as a parameter.
        /// </summary>
        /// <param name="objectToBePlaced"></param>
        /// <returns></returns>
        public static Placer make(ObjectWithAttributes objectToBePlaced) {
            // Tests run top to bottom and the first match wins, so a subtype listed below its base
            // type would get the base type's placer. Any new type must go above every class it
            // derives from. Zero-width spaces and word breaks share one placer. Both
            // FOInlineFootnoteAnchor and FootnoteAnchor appear, with different placers. A null
            // argument or an unmatched type returns null, which callers must handle.
            return
               objectToBePlaced is FOFloatAnchor_InlineLevel ? new InlineFloatAnchorPlacer() :
               objectToBePlaced is PCDATA_BidiControlCode ? new BidiControlCodePlacer() :
               objectToBePlaced is PCDATA_ZeroWidthSpace ? new PCDATAWordBreakPlacer() :
               objectToBePlaced is PCDATA_WordBreak ? new PCDATAWordBreakPlacer() :
               objectToBePlaced is FOExternalGraphic ? new ExternalGraphicPlacer() :
               objectToBePlaced is FOInlineFootnoteAnchor ? new InlinePlacer() :
               objectToBePlaced is FOInlineMarginaliaAnchor ? new InlinePlacer() :
               objectToBePlaced is FOBasicLink ? new InlinePlacer() :
               objectToBePlaced is FOWrapper ? new InlinePlacer() :
               objectToBePlaced is FOInlineContainer ? new InlineContainerPlacer() :
               objectToBePlaced is FOBidiOverride ? new BidiOverridePlacer() :
               objectToBePlaced is FOInline ? new InlinePlacer() : // FOInline must follow FOBasicLink and the others since those items are derived from this class.
               objectToBePlaced is FootnoteAnchor ? new FootnoteAnchorPlacer() :
               objectToBePlaced is FOPageNumber ? new PageNumberPlacer() :
               objectToBePlaced is FOLeader ? new LeaderPlacer() :
               objectToBePlaced is FOPageNumberCitation ? new PageNumberCitationPlacer() :
               objectToBePlaced is FOPageNumberCitationLast ? new PageNumberCitationLastPlacer():
               objectToBePlaced is FOScalingValueCitation ? new ScalingValueCitationPlacer():
               objectToBePlaced is FOCustomPageNumberCitation_InsertMaxValue ? new CustomPageNumberCitationPlacer():
               objectToBePlaced is FOCustomPageNumberCitation_InsertCurrentValue ? new CustomPageNumberOperationCitationPlacer():
               objectToBePlaced is PCDATA_LineBreak ? new PCDATALineBreakPlacer() : //This must come before PCDataPlacer since it is derived from that class 
               objectToBePlaced is FOCharacter ? new FOCharacterPlacer(): // This must proceed the PCDataPlacer since it is derived from that class
               objectToBePlaced is FOWrapper_Placeholder_Inline ? new WrapperPlaceholderInlinePlacer() :
               objectToBePlaced is PCDATA ? new PCDATAPlacer() :
               objectToBePlaced is LineCreationTrigger ? new LineCreationTriggerPlacer() :
               (Placer)null;
        }
    }
}
