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
internal class GetFootnoteIdsInsideRegion : VisitorWithStack {

	//get a collection of footnote number ids for footnotes within region
	//if there are NO footnotes within the region
	//the collection will be empty.
	public GetFootnoteIdsInsideRegion(FORegion region, ExtendedList<int> collection) {
		_region = region;
		_collection = collection;
	}

	public override void visit(ObjectWithAttributes target) {
		if (target is FootnoteAnchor) {
			FootnoteAnchor f = (FootnoteAnchor)target;
			int fno = f.getFootnoteNumber();
			if (!_collection.contains(fno)) {
				if (TransformationHelper.getElementIsInsideRegion(_region, target)) {
					_collection.push_back(fno);
				}
			}
		}
	}

	public override bool getVisitFormattedElements() {
		return true;
	}

	public override bool getVisitInlineContent() {
		return true;
	}

	private FORegion _region;
	private ExtendedList<int> _collection;
}
}
