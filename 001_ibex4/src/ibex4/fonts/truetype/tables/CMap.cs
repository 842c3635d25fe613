/*
 * Holds a cmap table's file offset, its declared encoding count and the parsed encodings, and
 * formats them as text: one header line, then each encoding's own text.
 */
using ibex4.fonts.truetype.tables;
using System.Security.Cryptography;
using System.Text;

namespace ibex4.fonts.truetype.tables;

class CMap
{
    public int offset;
    public int nTables;
    public CMapEncoding[] encodings;

    public string toString()
    {
        var sb = new StringBuilder();
        sb.Append("CMap offset=").Append(this.offset)
                .Append(" nTables=").Append(this.nTables)
                .Append("\n");
        for (var i = 0; (this.encodings != null && i < this.nTables); i++)
        {
            sb.Append(this.encodings[i].toString());
        }
        return sb.ToString();
    }
}
