/*
 * Builds a footnote block keyed by its id attribute and registers it with the nearest ancestor
 * that holds footnotes. At the end it drops the footnote again if it never got an anchor, then
 * marks the current page sequence as containing footnotes.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class FootnoteTag : AbstractBlockTag
	{
		protected override BlockLevelNode makeBlock (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			// Empty string when attrs is null or has no id.
			string id = "";
			if (attrs != null && attrs.ContainsKey ("id")) {
				id = attrs ["id"];
			}
			var footnote = new FOFootnote (rc, id);
			return footnote;
		}

		public override void end (RenderingContext rc, XMLContext context)
		{
			ObjectWithAttributes top = context.peek ();
			FOFootnote footnote = null;
			if (top != null && top is FOFootnote) {
				footnote = (FOFootnote)top;
			}
			if (footnote != null && !footnote.getAnchorExists ()) {
				Logger.getLogger ().warning ("footnote at " + footnote.getXMLLocation () + " is missing mandatory <fo:inline> child before <fo:footnote-body>");
			}
			// An anchorless footnote is removed from the first footnote-holding ancestor, starting
			// the search at the footnote itself.
			if (footnote != null && !footnote.getAnchorExists ()) {
				for (ObjectWithAttributes ancestor = top; ancestor != null; ancestor = ancestor.getParent ()) {
					if (ancestor is IContainFootnotes) {
						((IContainFootnotes)ancestor).deleteFootnote (footnote);
						break;
					}
				}
			}
			FOPageSequence page_sequence = rc.getCurrentPageSequence ();
			// Set even when the footnote was just removed.
			page_sequence.setContainsFootnotes (true);
			base.end (rc, context);
		}

		public override void attachChildObjectToParent (XMLContext context, BlockLevelNode block)
		{
			ObjectWithAttributes ancestor = block.getParent ();
			for (; ancestor != null; ancestor = ancestor.getParent ()) {
				if (ancestor is IContainFootnotes) {
					((IContainFootnotes)ancestor).addFootnote ((FOFootnote)block);
					break;
				}
			}
			// Runs whether or not a footnote-holding ancestor was found.
			block.appendInheritedAttributesUpToFlow ();
			var footnote = context.peek () as FOFootnote;
			if (footnote != null) {
				// Stores the enclosing list block, which may be null, on the footnote on top of
				// the stack.
				footnote.setClosestAncestorListBlock (context.getContainingListBlock ());
			}
		}
	}
}
