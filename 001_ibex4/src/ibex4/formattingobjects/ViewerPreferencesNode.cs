/*
 * Formatting-tree node built only from a rendering context.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
internal class ViewerPreferencesNode : FormattingObject
{
    public ViewerPreferencesNode(RenderingContext rc) : base(rc)
	{
	}
}

}
