/*
 * Writer for wrapper placeholders: it only records ids and index keys for objects carrying
 * attributes and draws nothing, so any other object passes through with no effect.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects;
using epass_type = ibex4.constants.epass_type;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers {
    internal class PDFWrapperPlaceholderInlineWriter : IDCollector,IPDFWriter {
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects,epass_type pass_type) {
            if (obj is ObjectWithAttributes) {
                collectIdsAndIndexKeys(adapter,stack,tstack,(ObjectWithAttributes)obj,add_objects);
            }
        }
    }
}
