using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOInitialPropertySet node from the XML. </summary>
internal class InitialPropertySetTag : Tag {
	/// <summary> Create the node, set its properties and push it onto the stack. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		FOInitialPropertySet fs  = new FOInitialPropertySet(rc);
		fs.setProperties_ZOrder_Parent(attrs, context, true);
		context.push(fs);
	}

	/// <summary> Pop the node off the current stack. </summary>
	public override void end(RenderingContext rc , XMLContext context  ) {
		// The node pushed in start is popped by the base tag's end, so start and end stay paired.
		base.end(rc, context);
	}

}
}
