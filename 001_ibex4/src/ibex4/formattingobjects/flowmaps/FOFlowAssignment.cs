/*
 * Pairs one flow source list with one target list and answers whether a flow name is among its
 * sources. setTarget returns the assignment so that calls can be chained.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.formattingobjects.flowmaps {
internal class FOFlowAssignment : FormattingObject {
    private FOFlowSourceList _source_list;
    private FOFlowTargetList _target_list;
    public FOFlowAssignment(RenderingContext rc) : base(rc) {
    }
    public void setSource(FOFlowSourceList src) {
        _source_list = src;
    }
    public FOFlowSourceList getSourceList() {
        return _source_list;
    }
    public FOFlowAssignment setTarget(FOFlowTargetList target) {
        _target_list = target;
        return this;
    }
    public FOFlowTargetList getTargetList() {
        return _target_list;
    }
    /// <summary>
    /// Without a source list no flow is mapped, so the answer is false.
    /// </summary>
    public bool getMapsThisFlowName(string flow_name) {
        if(_source_list == null) {
            return false;
        }
        return _source_list.getMapsThisFlowName(flow_name);
    }
}
}
