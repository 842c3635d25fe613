using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{

/// <summary>
/// Formatting-tree node built only from a rendering context.
/// </summary>
internal class PDFXNode : FormattingObject {
	public PDFXNode(RenderingContext rc) : base(rc){}
}

}
