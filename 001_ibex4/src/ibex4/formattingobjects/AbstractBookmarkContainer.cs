/*
 * Base for nodes that own an ordered list of child bookmarks, which both the bookmark tree and a
 * single bookmark use.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
internal abstract class AbstractBookmarkContainer : FormattingObject
{
	/// <summary>
	/// Filled in insertion order by push_back and handed out as the live list.
	/// </summary>
	ExtendedList<object> _bookmarks = new ExtendedList<object>();

	public AbstractBookmarkContainer (RenderingContext rc) : base (rc){}
		
	public void push_back(FOBookmark b){
		this._bookmarks.push_back(b);
	}

	public ExtendedList<object> getBookmarks(){
		return this._bookmarks;
	}
}

}
