/*
 * Walks formatted elements and inline content and asks each node that supports overflow reporting
 * to check and report its own overflow. Other nodes are passed over. The visitor keeps no state,
 * so one instance can be reused.
 */
using ibex4.logging;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.destinations;
using ibex4.properties.compound;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects;
using ibex4.visitors;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.visitors {
//simple visitor that calls checkOverflowAndReport in any SupportsOverflowReporting object
internal class OverflowReportingVisitor : VisitorWithStack {

public override bool getVisitFormattedElements() {
	return true;
}

public override bool getVisitInlineContent() {
	return true;
}


public override  void visit(ObjectWithAttributes target) {
	if (target is SupportsOverflowReporting) {
		SupportsOverflowReporting node = (SupportsOverflowReporting)target;
		node.checkOverflowAndReport();
	}
}
}
}
