using ibex4.collections;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag for fo:title in the XML. </summary>
internal class TitleTag : Tag {
	/// <summary> Skip this element and its content. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		// No node is created; the title and its content are skipped.
		context.current_itr.skipRestOfCurrentElement();
	}

}
}
