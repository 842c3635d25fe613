/*
 * Reads the declarations section, handling declarations and color-profile elements. The walk ends
 * at the end element whose top stacked node is a Declarations node.
 */
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.reading.declarations {
internal class DeclarationsAndColourProfileReader : XMLEventReader {
    public DeclarationsAndColourProfileReader() {
        _eventMap.Add("declarations", new DeclarationsEventHandler());
        _eventMap.Add("color-profile", new ColorProfileEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getDeclarationsIterator();
    }
    protected override bool finished(ObjectWithAttributes node) {
        return node is Declarations;
    }
}
}
