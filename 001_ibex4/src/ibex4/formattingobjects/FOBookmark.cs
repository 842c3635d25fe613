using ibex4.collections;
using ibex4.renderer;
using ibex4.formattingobjects.inline;

namespace ibex4.formattingobjects
{
/// <summary>
/// A bookmark that holds a title and, through its base class, nested child bookmarks.
/// </summary>
internal class FOBookmark : AbstractBookmarkContainer
{
	/// <summary>
	/// Null until setTitle is called.
	/// </summary>
	private FOBookmarkTitle _title;
	
	public FOBookmark (RenderingContext rc) : base (rc){}
	
	public void setTitle(FOBookmarkTitle t){
		this._title = t;
	}
	
	public FOBookmarkTitle getTitle(){
		return _title;
	}
}

}
