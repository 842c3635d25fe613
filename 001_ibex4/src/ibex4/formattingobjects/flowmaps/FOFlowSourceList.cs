/*
 * Lists flow-name specifiers and answers whether a given flow name equals any of them. It compares
 * each specifier's FLOW_NAME_REFERENCE text and returns at the first match.
 */
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.constants;


namespace ibex4.formattingobjects.flowmaps {
internal class FOFlowSourceList : FormattingObject {
    private ExtendedList<object> _flowNameSpecifiers = new ExtendedList<object>();
    public FOFlowSourceList(RenderingContext rc) : base(rc) {
    }
    public void push_back(FOFlowNameSpecifier spec) {
        _flowNameSpecifiers.push_back(spec);
    }
    public ExtendedList<object> getFlowNameSpecifiers() {
        return _flowNameSpecifiers;
    }
    public bool getMapsThisFlowName(string flow_name) {
        if(ExtendedList<object>.empty(_flowNameSpecifiers)) {
            return false;
        }
        foreach(FOFlowNameSpecifier fns in _flowNameSpecifiers) {
            string fn;
            fn = fns.get(Ids.FLOW_NAME_REFERENCE).getSpecifiedWithUnits();
            // This is an ordinal, case-sensitive comparison with flow_name as the receiver, so
            // flow_name must be non-null. An empty list returns false before this line is reached.
            if(flow_name.Equals(fn)) {
                return true;
            }
        }
        return false;
    }
}
}
