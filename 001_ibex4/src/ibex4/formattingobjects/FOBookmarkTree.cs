using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
/// <summary>
/// Root container that holds the top-level bookmarks.
/// </summary>
internal class FOBookmarkTree : AbstractBookmarkContainer
{
	public FOBookmarkTree (RenderingContext rc) : base (rc){}
}

}
