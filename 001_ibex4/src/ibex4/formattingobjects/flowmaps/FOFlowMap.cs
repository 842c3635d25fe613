/*
 * Collects flow assignments and reports whether any of them maps a given flow name, checking them
 * in insertion order and stopping at the first match.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps {
internal class FOFlowMap : FormattingObject {
    /// <summary>
    /// Filled only through push_back, which takes FOFlowAssignment. The lookup casts each entry
    /// back to that type.
    /// </summary>
    private ExtendedList<object> _assignments = new ExtendedList<object>();
    public FOFlowMap(RenderingContext rc) : base(rc) {
    }
    public void push_back(FOFlowAssignment ass) {
        _assignments.push_back(ass);
    }
    public ExtendedList<object> getAssignments() {
        return _assignments;
    }
    public bool getMapsThisFlowName(string flow_name) {
        if(ExtendedList<object>.empty(_assignments)) {
            return false;
        }
        foreach(FOFlowAssignment fa in _assignments) {
            if(fa.getMapsThisFlowName(flow_name)) {
                return true;
            }
        }
        return false;
    }
}
}
