/*
 * Reads the bookmark tree section with handlers for bookmark-tree, bookmark and bookmark-title.
 * There is no finished override, so the walk runs to the end of the iterator.
 */
using ibex4.logical;
using ibex4.intermediateformat;
using ibex4.xml;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects;
using ibex4.renderer;

using ibex4.creation;

namespace ibex4.reading.bookmarks {
internal class BookmarkTreeReader : XMLEventReader {
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getBookmarkTreeIterator();
    }
    public BookmarkTreeReader() {
        _eventMap.Add("bookmark-tree",            new BookmarkTreeEventHandler());
        _eventMap.Add("bookmark",                 new BookmarkEventHandler());
        _eventMap.Add("bookmark-title",           new BookmarkTitleEventHandler());
    }
    /// <summary>
    /// Only text whose innermost wrapper is a bookmark title is processed. Text anywhere else in
    /// the tree is dropped.
    /// </summary>
    protected override void characters(RenderingContext rc, XMLContext context, string text) {
        object wrapper = context.peekWrapperStack();
        if(wrapper is FOBookmarkTitle) {
            CharacterProcessor.characters(rc, context, text);
        }
    }
}
}
