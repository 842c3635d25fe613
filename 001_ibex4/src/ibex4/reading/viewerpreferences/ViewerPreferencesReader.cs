/*
 * Reads the viewer-preferences element through its handler and stops at the end element whose top
 * stacked node is a ViewerPreferencesNode.
 */
using ibex4.intermediateformat;
using ibex4.formattingobjects;

namespace ibex4.reading.viewerpreferences {
internal class ViewerPreferencesReader : XMLEventReader {
    public ViewerPreferencesReader() {
        _eventMap.Add("viewer-preferences", new ViewerPreferencesEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getViewerPreferencesIterator();
    }
    protected override bool finished(logical.ObjectWithAttributes node) {
        return node is ViewerPreferencesNode;
    }
}
}
