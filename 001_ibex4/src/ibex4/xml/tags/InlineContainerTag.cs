using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOInlineContainer from the XML.
/// It is also responsible for constructing an FOBlockLevelAspect and appending
/// it to the FOInlineContainer. </summary>
internal class InlineContainerTag : Tag {
	/// <summary> Create the node, set its properties and push it and its block level
	/// aspect onto the stack. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		FOInlineContainer inner  = new FOInlineContainer(rc);
		inner.setProperties_ZOrder_Parent(attrs, context, true);
		// The block level aspect is given the same attributes as the container, so both start from
		// identical properties.
		inner.getBlockLevelAspect().setProperties_ZOrder_Parent(attrs, context, true);
		// Padding and borders are nulled on the container only, after the aspect has already been
		// given them.
		inner.setPropertyToNull(Property.PADDING_START).setPropertyToNull(Property.PADDING_END).
		       setPropertyToNull(Property.PADDING_BEFORE).setPropertyToNull(Property.PADDING_AFTER).
		       setPropertyToNull(Property.BORDER_BEFORE).setPropertyToNull(Property.BORDER_AFTER).
		       setPropertyToNull(Property.BORDER_START).setPropertyToNull(Property.BORDER_END).
		       clearBorders();
		// Appended while the enclosing text destination is still current, before either push.
		appendInlineToCurrentTextDestination(context, inner);
		context.push(inner);
		// The aspect is pushed last so it sits on top; end pops twice to undo both pushes.
		context.push(inner.getBlockLevelAspect());
	}

	/// <summary> Pop two nodes off the stack. </summary>
	public override void end(RenderingContext rc , XMLContext context  ) {
		context.pop();
		context.pop();
	}

}
}
