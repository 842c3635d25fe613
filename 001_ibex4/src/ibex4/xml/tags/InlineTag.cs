using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOInline node from the XML. </summary>
internal class InlineTag : TagWithBidiFunctions {
	/// <summary> Create the node, set its properties and push it onto the
	/// current wrapper stack. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		FOInline n  = null;
		ObjectWithAttributes p  = context.peekWrapperStack();
		// Inside fo:footnote the inline becomes the footnote anchor, numbered from that footnote.
		if (p is FOFootnote) {
			FOFootnote footnote  = (FOFootnote)p;
			n = new FOInlineFootnoteAnchor(rc, footnote.getFootnoteNumber());
			ObjectWithAttributes owa  = context.peekWrapperStack();
			// The next if just sets a counter.
		    if (owa != null && owa is FOFootnote) {
		    	footnote.inlineCount++;
			}
	    } else {
			n = new FOInline(rc);
		}
		n.setProperties_ZOrder_Parent(attrs, context, true);

		// Pushed as a wrapper before the bidi characters are inserted; end peeks this same wrapper
		// and then pops it.
		context.pushWrapper(n);
		insertBidiStartCharacters(rc, context, n);
		if (n is FOInlineFootnoteAnchor) {
			FootnoteAnchor anchor  = new FootnoteAnchor(rc, n);
			anchor.setProperties_ZOrder_Parent(attrs, context, true);
			appendInlineToCurrentTextDestination(context, anchor);
			// For a footnote the anchor goes into the text destination, and no line creation
			// trigger is added.
			return;
		}
		else {
			ITextDestination itd = context.peekTextDestination();
			if (itd == null) {
				ObjectWithAttributes owa  = context.peek();
				// For footnote blocks there is no text destination, as we dont know
				// where to attach anything until we hit fo:footnote-body
				if (owa is FOFootnote) {
					itd = context.getTextDestinationAbove(owa);
				}
			}
			if (itd != null) {
				// A LineCreationTrigger is added only when the destination does not already end
				// with inline elements that will make an inline.
				if (!itd.getEndsWithInlineElementsWhichWillMakeAnInline()) {
					LineCreationTrigger lct  = new LineCreationTrigger(rc);
					// The trigger copies the inline's attributes only when it has a background
					// colour.
					if (n.GetHasProperty(Property.BACKGROUND_COLOR)) {
						lct.appendAttributesFrom(n);
					}
					itd.push_back(lct);
				}
			}
		}
	}

	/// <summary> Pop the node off the current stack. </summary>
	public override void end(RenderingContext rc , XMLContext context  ) {
		// The cast expects the wrapper on top to be the FOInline pushed in start.
		FOInline n  = (FOInline)context.peekWrapperStack();
		insertBidiEndCharacters(rc, context, n);
		ITextDestination itd  = context.getTextDestination();
		if (itd != null) {
			// The last child of the destination is told that it ends this inline.
			ObjectWithAttributes ow  = itd.getLastChild();
			if (ow != null) {
			    ow.setKeepOnLastChildOfInline(n);
			}
		}
		context.popWrapper();
	}

}
}
