namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// A range of a format 2 coverage table: first and last glyph id and the coverage index of the first.
	/// </summary>
	internal class RangeRecord
	{
		public int StartGlyphID;
		public int EndGlyphID;
		public int StartCoverageIndex;
	}
}
