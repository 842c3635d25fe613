/*
 * Reads the table-of-contents element through its handler and ends the walk at the end element
 * whose top stacked node is a TOCNode.
 */
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.formattingobjects;


namespace ibex4.reading.toc {
internal class TOCReader : XMLEventReader {
    public TOCReader() {
        _eventMap.Add("table-of-contents", new TOCEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getTOCIterator();
    }
    protected override bool finished(ObjectWithAttributes node) {
        return node is TOCNode;
    }
}
}
