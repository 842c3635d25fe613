/*
 * Wraps a PDF ExtGState dictionary whose Type entry is set at construction and which carries a
 * resource name built from a sequence number.
 */
using ibex4.interfaces;

namespace ibex4.destinations.pdf
{
    class NamedExtendedGraphicsState : PDFDictionary, ANamedPDFObject
    {
        public NamedExtendedGraphicsState(int sequenceForName) : base()
        {
            // The name is the prefix followed by the number, so sequence 3 gives "gstate3";
            // distinct sequence numbers keep the names distinct.
            var sb = new System.Text.StringBuilder("gstate");
            sb.Append(sequenceForName);
            _name = sb.ToString();
            addEntry(Names.TYPE, Names.EXTGSTATE);
        }

        protected System.String _name;
        // name to refer when setting GraphicsState
        public System.String getNamedPDFObjectName()
        {
            return _name;
        }
    }
}
