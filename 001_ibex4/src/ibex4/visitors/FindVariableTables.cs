/*
 * Walks the tree, including formatted elements and inline content, and appends each
 * FOTableWithVariableHeaders it meets to the caller's list in visit order. Null targets are
 * ignored, and the list is never cleared here, so results add to whatever the caller passed in.
 */
using ibex4.logging;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.properties.compound;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.visitors {
internal class FindVariableTables : VisitorWithStack {

	public FindVariableTables(RenderingContext rc, ExtendedList<object> tables) {
		_tables = tables;
		_rc = rc;
	}

	public override bool getVisitFormattedElements() {
		return true;
	}

	public override bool getVisitInlineContent() {
		return true;
	}

	public override void visit(ObjectWithAttributes target) {
		if (target == null) {
			return;
		}
		if (target is FOTableWithVariableHeaders) {
			_tables.push_back(target);
		}
	}

	private RenderingContext _rc;
	private ExtendedList<object> _tables;
}
}
