using System;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOPageNumberCitation node from the XML.
/// This uses a subsidiary iterator to seek to the relevant part of the IF
/// and then run an iterator over the content. </summary>
internal class PageNumberCitationTag : TagWithFolioPrefixSupport {
	/// <summary> Create the node, set its properties and insert it up into the content tree
	/// at the current location. If a pageSequenceHeader is found, then the child folio prefix
	/// and folio suffix header are read for additional content. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		InlineLevelNode fopnc  = new FOPageNumberCitation(rc);
		fopnc.setProperties_ZOrder_Parent(attrs, context, true);
		if (!fopnc.GetHasProperty(Property.REF_ID) ) {
			Logger.getLogger().warning("a page-number-citation does not have a ref-id attribute");
		}

		String refId  = fopnc.get(Property.REF_ID).getSpecifiedWithUnits();
		IntermediateFormat intermediate_format  = rc.getIntermediateFormat();
		// With no page sequence header for this ref-id, the citation is added without prefix or
		// suffix.
		IntermediateFormatHeader pageSequenceHeader  = intermediate_format.getPageSequenceHeaderForRefId(refId);
		// The prefix is read before the citation is appended and the suffix after, which keeps
		// them on either side of it.
		if (pageSequenceHeader != null) {
		 	IntermediateFormatHeader child_prefix  = IntermediateFormat.getChildFolioPrefixHeader(pageSequenceHeader);
			if(child_prefix != null) {
				readXMLFromFolioPrefix(rc, child_prefix.byte_offset, context);
			}
		}
		appendInlineToCurrentTextDestination(context, fopnc);
		if (pageSequenceHeader != null) {
			IntermediateFormatHeader child_suffixHeader  = IntermediateFormat.getChildFolioSuffixHeader(pageSequenceHeader);
			if (child_suffixHeader != null) {
				readXMLFromFolioSuffix(rc, child_suffixHeader.byte_offset, context);
			}
		}
		// Pushed last, after the suffix content, so the base end pops it.
		context.push(fopnc);
	}

}
}
