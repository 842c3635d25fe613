using System.Text;

namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// One encoding record of the 'cmap' table: platform, encoding and where its subtable starts,
	/// relative to the start of the 'cmap' table and in the file.
	/// </summary>
	internal class CMapEncoding
	{
		public int platformID;
		public int encodingID;
		public int relativeOffset;
		public int absoluteOffset;

		public string toString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("CMapEncoding platformID=").Append(platformID)
				.Append(" encodingID=").Append(encodingID)
				.Append(" relativeOffset=").Append(relativeOffset)
				.Append(" absoluteOffset=").Append(absoluteOffset)
				.Append("\n");
			return sb.ToString();
		}
	}
}
