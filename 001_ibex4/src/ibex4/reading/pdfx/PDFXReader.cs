/*
 * Reads the pdfx element through its handler and ends the walk at the end element whose top
 * stacked node is a PDFXNode.
 */
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.reading.pdfx {
internal class PDFXReader : XMLEventReader {
    public PDFXReader() {
        _eventMap.Add("pdfx", new PDFXEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getPDFXIterator();
    }
    protected override bool finished(ObjectWithAttributes node) {
        return node is PDFXNode;
    }
}
}
