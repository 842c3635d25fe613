namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// What is kept of the 'loca' table besides the glyph offsets (held by the glyph metrics):
	/// its last entry, the end of the glyph data in the 'glyf' table.
	/// </summary>
	internal class LocaTable
	{
		private int _endOfTable;

		public int getEndOfTable()
		{
			return _endOfTable;
		}

		public void setEndOfTable(int offset)
		{
			_endOfTable = offset;
		}
	}
}
