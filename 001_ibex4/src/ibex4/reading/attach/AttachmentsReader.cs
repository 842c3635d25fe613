/*
 * Reads the attachments section by sending the attachments and attachment elements to their
 * handlers. The walk stops at the end element whose top stacked node is an EmbeddedFilesNode.
 */
using ibex4.logical;
using ibex4.intermediateformat;
using ibex4.formattingobjects;

namespace ibex4.reading.attach {
internal class AttachmentsReader : XMLEventReader {
    public AttachmentsReader() {
        _eventMap.Add("attachments",        new AttachmentsEventHandler());
        _eventMap.Add("attachment",         new AttachmentEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getAttachIterator();
    }
    protected override bool finished(ObjectWithAttributes node) {
        return node is EmbeddedFilesNode;
    }
}
}
