/*
 * Holds a single flow name in its FLOW_NAME_REFERENCE property, which FOFlowSourceList reads back
 * as text when matching.
 */
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.formattingobjects.flowmaps {
internal class FOFlowNameSpecifier : FormattingObject {
    public FOFlowNameSpecifier(RenderingContext rc) : base(rc) {
    }
    public FOFlowNameSpecifier(RenderingContext rc, string flowName) : base(rc) {
        this.setProperty(Ids.FLOW_NAME_REFERENCE, flowName);
    }
}
}
