using ibex4.logging;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.properties.compound;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.visitors {
internal class PageOrColumnBreakFindingVisitorExcludeTopLevel : VisitorWithStack {

	//find any break within the current page/column
	//break at the top level of the page/column will be ignored
	//i.e. the top node of the page or column will not be searched
	//and will not report the type of break it will break on
public PageOrColumnBreakFindingVisitorExcludeTopLevel(ObjectWithAttributes base_object, bool top_of_page, bool at_top_of_column) {
	_at_top_of_page = top_of_page;
	_base_object = base_object;
	_at_top_of_column = at_top_of_column;
}

public override bool getIsaBreakFindingVisitor() {
	return true;
}

//no need to visit inline content, break will occur before
public override bool getVisitFormattedElements() {
	return true;
}

public override bool getVisitInlineContent() {
	return false;
}

public override void visit(ObjectWithAttributes area) {
	if (_base_object == area) {
		return;
	}
	if (area is BlockLevelNode) {
		BreakType ptype = area.getPageOrColumnBreakAfter();
		if (ptype != BreakType.None) {
			if (ptype == BreakType.column) {
				_type_of_break_found = BreakType.column;
			}
			else {
				_type_of_break_found = BreakType.page_after;
			}
		}
		else {
			BreakType break_before;
			bool even_page = false;
			break_before = area.getPageOrColumnBreakBefore();
			int page_number = area.getRC().getPageNumberPhysical();
			if ((page_number % 2) == 0) {
				even_page = true;
			}
			if (_at_top_of_page) {
				if (break_before == BreakType.even_page && !even_page) {
					_type_of_break_found = BreakType.page_before;
				}
				else if (break_before == BreakType.odd_page & even_page) {
					_type_of_break_found = BreakType.page_before;
				}
			}
			else {
				if (!_at_top_of_column) {
					if (break_before == BreakType.column) {
						_type_of_break_found = BreakType.column;
					}
				}
				if (break_before == BreakType.page_before) {
					_type_of_break_found = BreakType.page_before;
				}
				else {
					if (break_before == BreakType.even_page) {
						_type_of_break_found = BreakType.page_before;
					}
					if (break_before == BreakType.odd_page) {
						_type_of_break_found = BreakType.page_before;
					}
				}
			}
		}
	}
}

	//we will monitor pops, for every pop we will assume that something has happened
	//that didn't take up the whole
	//page, and we therefore know that we are no longer at the top of the page
public override void pop() {
	ObjectWithAttributes o = peek();
	if (o != null) {
		if (o.allocation_block_progression_dimension > 0) {
			_at_top_of_page = false;
			_at_top_of_column = false;
		}
	}
	base.pop();
}

public BreakType getBreak() {
	return _type_of_break_found;
}

	public override bool getFinished() {
		return _type_of_break_found != BreakType.None;
	}

	private bool _at_top_of_page;
private bool _at_top_of_column;
private ObjectWithAttributes _base_object; //do not check
private BreakType _type_of_break_found = BreakType.None;
}
}
