/*
 * Holds the region-name specifiers an assignment targets. It stores them and returns them in
 * insertion order, with no matching of its own.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps {
internal class FOFlowTargetList : FormattingObject {
    private ExtendedList<object> _regionNameSpecifiers = new ExtendedList<object>();
    public FOFlowTargetList(RenderingContext rc) : base(rc) {
    }
    public void push_back(FORegionNameSpecifier spec) {
        _regionNameSpecifiers.push_back(spec);
    }
    public ExtendedList<object> getRegionNameSpecifiers() {
        return _regionNameSpecifiers;
    }
}
}
