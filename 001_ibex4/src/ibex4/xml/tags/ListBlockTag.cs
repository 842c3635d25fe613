using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOListBlock node from the XML. </summary>
internal class ListBlockTag : AbstractBlockTag {
	/// <summary>
	/// Only the node type differs; configuring and attaching come from AbstractBlockTag.
	/// </summary>
	protected override BlockLevelNode makeBlock(RenderingContext rc , XMLContext context ,
                                    ExtendedMap<string, string> attrs  ) {
		return new FOListBlock(rc);
	}

}
}
