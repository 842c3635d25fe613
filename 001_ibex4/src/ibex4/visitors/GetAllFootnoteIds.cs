/*
 * Walks every node, including formatted and inline content, and gathers the footnote numbers of
 * all footnote anchors into the caller's list.
 */
using ibex4.logging;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.regions;
using ibex4.formattingobjects.tables;
using ibex4.destinations.pdf;
using ibex4.formattingobjects.inline;

namespace ibex4.visitors {
internal class GetAllFootnoteIds : VisitorWithStack {

	//get a collection of all footnote number ids
	public GetAllFootnoteIds(ExtendedList<int> collection) {
		m_collection = collection;
	}

	public override bool getVisitFormattedElements() {
		return true;
	}

	public override bool getVisitInlineContent() {
		return true;
	}

	public override void visit(ObjectWithAttributes target) {
		if (target is FootnoteAnchor) {
			FootnoteAnchor f = (FootnoteAnchor)target;
			int fno = f.getFootnoteNumber();
			// The contains check keeps each number once: two anchors for footnote 3 add 3 only
			// once. The check is a scan of the list for each anchor.
			if (!m_collection.contains(fno)) {
				m_collection.push_back(fno);
			}
		}
	}

	private ExtendedList<int> m_collection;
}
}
