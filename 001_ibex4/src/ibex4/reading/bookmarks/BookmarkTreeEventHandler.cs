using System;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.reading.bookmarks {
	class BookmarkTreeEventHandler : XMLEventHandler {

		public override void OnStart(RenderingContext rc, XMLEvent ev) {
			var b = new FOBookmarkTree(rc);
			b.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			// Parent must be set to the document (for now, maybe change to 'RC' later)
			b.setParent(rc.getDocument());
			rc.setBookmarkTree(b);
			ev.context.push(b);
		}
	}

	class BookmarkEventHandler : XMLEventHandler {
		public override void OnStart(RenderingContext rc, XMLEvent ev) {
			var b = new FOBookmark(rc);
			b.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			// former code asserted that the parent of the new book mark is either 'bookmark-tree' or 'bookmark', now we 
			// just accept all AbstractBookmarkContainers.
			object o = ev.context.peek();
			if (!(o is AbstractBookmarkContainer)) {
				throw new Exception (b.getXMLLocation() + " found a bookmark but parent element is not a bookmark-tree or bookmark");
			} else {
				var abc = (AbstractBookmarkContainer) o;
				abc.push_back(b);
			}
			ev.context.push(b);
		}
		public override void OnEnd(RenderingContext rc, XMLContext context) {
			// assert need title (taken care of by the schema).
			base.OnEnd(rc, context);
		}
	}

	class BookmarkTitleEventHandler : XMLEventHandler {
		public override void OnStart(RenderingContext rc,  XMLEvent ev) {
			var b = new FOBookmarkTitle(rc);
			b.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
			// assert that the parent of the new book mark title is a book mark
			object o = ev.context.peek();
			if (! (o is FOBookmark)) {
				throw new Exception (ev.context.getXMLLocation() + " found a bookmark-title but parent element is not a bookmark element");
			} else {
				var bookMark = (FOBookmark) o;
				bookMark.setTitle(b);
			}
			ev.context.push(b);
		}

		public override void OnEnd(RenderingContext rc, XMLContext context) {
			context.pop();
		}
	}
}
