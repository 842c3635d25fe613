using ibex4.renderer;

namespace ibex4.formattingobjects
{

/// <summary>
/// Formatting-tree node built only from a rendering context.
/// </summary>
internal class EmbeddedFilesNode : FormattingObject
{
	
	public EmbeddedFilesNode(RenderingContext rc) : base(rc){}
}

}
