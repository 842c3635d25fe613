using System;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOLeader node from the XML. </summary>
internal class LeaderTag : Tag {
	/// <summary> Create the node, set its properties and push it onto the stack. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		FOLeader fml  = new FOLeader(rc);
		fml.setProperties_ZOrder_Parent(attrs, context, true);
		Property leader_pattern  = fml.get(Property.LEADER_PATTERN);
		String pattern  = leader_pattern.getString(fml);
		// The replacement is made on the node's own property after it is set, with the source
		// location in the warning.
		if ("use-content".Equals(pattern)) {
			// use-content is not supported, so replacing with dots
			Logger.getLogger().warning("fo:leader at " + fml.getXMLLocation() +
				" pattern='use-content' is not supported, using 'dots'");
			leader_pattern.setSpecified(rc, "dots");
		}
		appendInlineToCurrentTextDestination(context, fml);
		// No end override, so the base tag's end pops this node.
		context.push(fml);
	}

}
}
