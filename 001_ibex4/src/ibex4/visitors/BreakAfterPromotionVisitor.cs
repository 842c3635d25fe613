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
//break after promotion:
//break-after on the last contributing area might need promoting to the non-split part
//if the break-after is on the last block level node contributing to the area then promote it
internal class BreakAfterPromotionVisitor : VisitorWithStack {

public BreakAfterPromotionVisitor() {
}

public override bool getVisitFormattedElements() {
	return false;
}

public override bool getVisitInlineContent() {
	return false;
}

public override  void visit(ObjectWithAttributes area) {
}

public override bool getIsaBreakFindingVisitor() {
	return true;
}

/// <summary>
/// Checked before base.pop so that peek still returns the node being left. A child is popped before
/// its parent. A break-after promoted here is therefore seen again when the parent is popped, and
/// it can climb further.
/// </summary>
public override void pop() {
	ObjectWithAttributes o = peek();
	if (o.GetHasProperty(Ids.BREAK_AFTER)) {
		string value = o.get(Ids.BREAK_AFTER).getSpecifiedWithUnits();
		ObjectWithAttributes parent = o.getParent();
		if (parent != null) {
			if (parent.getCompletelyLoaded()) {
				if (parent.getShouldBreakAfterOnThisObjectBePromoted(o)) {
					// Cleared on the child so that the break is not applied twice.
					o.setPropertyToNull(Ids.BREAK_AFTER);
					parent.setProperty(Ids.BREAK_AFTER, value);
				}
			}
		}
	}
	base.pop();
}
}
}
