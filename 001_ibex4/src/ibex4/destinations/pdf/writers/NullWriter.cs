/*
 * Singleton IPDFWriter whose write ignores every argument and produces no output; the private
 * constructor leaves getInstance, returning one shared static instance, as the only way to obtain
 * it.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.layout;
using epass_type = ibex4.constants.epass_type;

namespace ibex4.destinations.pdf.writers {
    internal class NullWriter : IPDFWriter {
        private NullWriter() { }
        public static NullWriter getInstance() {
            return _instance;
        }
        public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type) {
            // do nothing
        }

        private static NullWriter _instance = new NullWriter();
    }
}
