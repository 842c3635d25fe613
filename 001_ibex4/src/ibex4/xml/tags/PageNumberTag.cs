using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOPageNumber node from the XML. </summary>
internal class PageNumberTag : TagWithFolioPrefixSupport {
	/// <summary> Create the node, set its properties and insert it into the content tree
	/// at the current location pushing it onto the stack. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		// The prefix goes in before the number is appended and the suffix only after end pops it,
		// so they surround the number.
		FolioPrefixHelper.insertFolioPrefix(rc, context);
		InlineLevelNode fopn  = new FOPageNumber(rc);
		fopn.setProperties_ZOrder_Parent(attrs, context, true);
		appendInlineToCurrentTextDestination(context, fopn);
		context.push(fopn);
	}

	/// <summary> Pop the node off the current stack. </summary>
	public override void end(RenderingContext rc , XMLContext context  ) {
		base.end(rc, context);
		FolioPrefixHelper.insertFolioSuffix(rc, context);
	}

}
}
