using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOMarker node from the XML.
/// It records the byte offset in the IF of the marker element
/// and then skips past its content with the iterator. </summary>
internal class MarkerTag : Tag {
	/// <summary> Create the node, set its properties, note down the byte offset
	/// and add it to the marker table.  </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		// Recorded for the whole document before the marker is built.
		rc.setMarkersAreUsedInThisDocument(true);
		FOMarker fo  = new FOMarker(rc);
		// The byte offset lets the marker content be read from the IF later, since it is skipped
		// here.
		fo.setByteOffset(context.current_itr.getOffsetOfCurrentElement()).setProperties_ZOrder_Parent(attrs, context, false);
		FOPageSequence foPageSequence  = rc.getCurrentPageSequence();	// allow for no page sequence context ie retrieve-marker
		if (foPageSequence != null) {
			fo.setContainingPageSequenceObjectNumber(foPageSequence.getObjectNumber());
		}

		ObjectWithAttributes owa  = context.peek();
		if (owa != null) {
			owa.addMarker(fo);
		}
 		// The marker's children are not built now; the iterator moves past them.
 		context.current_itr.skipRestOfCurrentElement();
	}

}
}
