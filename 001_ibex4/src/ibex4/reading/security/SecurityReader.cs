/*
 * Reads the security element through its handler and ends the walk at the end element whose top
 * stacked node is a SecurityNode.
 */
using ibex4.intermediateformat;
using ibex4.formattingobjects;

namespace ibex4.reading.security {
internal class SecurityReader : XMLEventReader {
    public SecurityReader() {
        _eventMap.Add("security", new SecurityEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getSecurityIterator();
    }
    protected override bool finished(logical.ObjectWithAttributes node) {
        return node is SecurityNode;
    }
}
}
