/*
 * Serialises the map as a PDF dictionary and returns it as bytes. It writes the opening marker,
 * then each entry as key, space, value and a carriage return, then the closing marker.
 */
using System.Text;

using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.logging;
using ibex4.interfaces;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
    internal class FontDictionary : PDFDictionary,IWriteableAsPDF
    {
        public byte[] writeAsPDF()
        {

            StringBuilder buff = new StringBuilder();

            buff.Append(Bytes.MAP);  // "<<"

            foreach (System.Collections.Generic.KeyValuePair<object,object> de in _map)
            {
                // Every key and value must be a string; any other type throws
                // InvalidCastException.
                string key = (string)de.Key;
                string val = (string)de.Value;

                buff.Append(key).Append(Bytes.SPACE).Append(val).Append(Bytes.CR);
            }

            buff.Append(Bytes.END_MAP);  // ">>"

            return ByteHelper.getBytes(buff);
		    }
    }
}
