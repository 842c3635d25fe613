using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{

/// <summary>
/// Formatting-tree node built only from a rendering context.
/// </summary>
internal class JavascriptNode : FormattingObject {
    public JavascriptNode(RenderingContext rc) : base(rc){}
}

}
