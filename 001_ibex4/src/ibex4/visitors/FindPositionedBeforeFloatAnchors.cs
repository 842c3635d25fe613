/*
 * Walks nodes, including formatted elements and inline content, and appends the float-before
 * linked from each float anchor to the caller's list. Anchors whose float is of another kind, or
 * is null, are skipped. The list is appended to and never cleared here, and no duplicate check is
 * made, so the caller owns its contents.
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
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.visitors {
internal class FindPositionedBeforeFloatAnchors : VisitorWithStack {

	public FindPositionedBeforeFloatAnchors(RenderingContext rc, ExtendedList<FOFloat_Before> found_floats) {
		_found_floats = found_floats;
		_rc = rc;
	}

	public override bool getVisitFormattedElements() {
		return true;
	}

	public override bool getVisitInlineContent() {
		return true;
	}

	public override  void visit(ObjectWithAttributes target) {
		if (target == null) {
			return;
		}
		if (target is IFloatAnchor) {
			IFloatAnchor iflot = (IFloatAnchor)target;
			FOFloatBase flot = iflot.getFloat();
			//check we have a float-before
			if (flot is FOFloat_Before) {
				_found_floats.push_back((FOFloat_Before)flot);
			}
		}
	}

	private RenderingContext _rc;
	private ExtendedList<FOFloat_Before> _found_floats;
}
}
