using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.properties;
using ibex4.reading.ps;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to retrieve the contents of an FOMarker from the XML. </summary>
internal class RetrieveMarkerTag : Tag {
	/// <summary> Retrieves the contents of the marker using a subsidiary iterator over the IF.
	/// and seeking to the content location of the marker to get at it. </summary>
	public override void start(RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs) {

		// This temporary object only resolves the three retrieve-* properties and is never pushed
		// on the context.
		ObjectWithAttributes owa = new ObjectWithAttributes(rc);
		owa.createProperties(context, attrs);
		string refClass = owa.get(Property.RETRIEVE_CLASS_NAME).getString(owa);
		string boundary = owa.get(Property.RETRIEVE_BOUNDARY_PAGE_SEQUENCE).getString(owa);
		string position = owa.get(Property.RETRIEVE_POSITION).getString(owa);
		// Stays 0 when there is no logical page yet, and that 0 is what the marker lookup
		// receives.
		int pageNumberPhysical = 0;
		LogicalPage lp = rc.getLogicalPage();
		if (lp != null) {
			pageNumberPhysical = lp.getPageNumberPhysical();
		}
		if (position != null) {
			// Any value other than these four is logged and replaced with
			// first-including-carryover. A null position is passed on unchanged.
			if (!("first-including-carryover".Equals(position)) &&
				!("last-ending-within-page".Equals(position)) &&
				!("last-starting-within-page".Equals(position)) &&
				!("first-starting-within-page".Equals(position)) ) {
				ibex4.logging.Logger.getLogger().warning("The value '" + position + "' is not a valid value for the attribute 'retrieve-position");
				position = "first-including-carryover";
			}
		}
		long offset = 0;

 		FOMarker fo;
		// Stays 0 when there is no assembler or no current page sequence.
		long curr_page_sequence_number=0;
		if (context.assembler != null) {
			FOPageSequence foPageSequence  = context.assembler.getCurrentPageSequence();
			if (foPageSequence != null) {
				curr_page_sequence_number = foPageSequence.getObjectNumber();
			}
		}
 		fo  = rc.getMarker(refClass, position, pageNumberPhysical, boundary, curr_page_sequence_number);

 		if (fo != null) {
			offset  = fo.getByteOffset();
			// Markers with a byte offset of 0 or below are skipped, so nothing is replayed.
			// Otherwise the marker content is read back from the intermediate format through the
			// current flow reader, as if it stood here. The iterator is closed whether or not a
			// flow reader exists.
			if (offset > 0) {
			    IntermediateFormat intermediate_format  = rc.getIntermediateFormat();
				MarkerIterator itr  = new MarkerIterator(intermediate_format, offset,
																	 intermediate_format.getTempFileFullPath());
				FlowReader fr  = context.flow_reader;
				if (fr != null) {
				    fr.advance(rc, context, itr, true);
				}
				itr.close();
			}
		}
	}

	/// <summary> Necessary as we do not descend. </summary>
	public override void end(RenderingContext rc , XMLContext context  ) {

	}

}
}
