/*
 * Reads the pdfa element through its handler and ends the walk at the end element whose top
 * stacked node is a PDFXNode.
 */
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.reading.pdfa {
internal class PDFAReader : XMLEventReader {
    public PDFAReader() {
        _eventMap.Add("pdfa", new PDFAEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getPDFAIterator();
    }
    protected override bool finished(ObjectWithAttributes node) {
        return node is PDFXNode;
    }
}
}
