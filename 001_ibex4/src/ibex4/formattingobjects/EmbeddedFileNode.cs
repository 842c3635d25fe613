using ibex4.renderer;

namespace ibex4.formattingobjects
{
/// <summary>
/// Formatting-tree node built only from a rendering context.
/// </summary>
internal class EmbeddedFileNode : FormattingObject
{
	
	public EmbeddedFileNode(RenderingContext rc) : base(rc){}
}
}
