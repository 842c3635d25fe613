namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// Coverage table format 2: ranges of consecutive glyph ids, each with the coverage index of its first glyph.
	/// </summary>
	internal class CoverageTableFormat2 : CoverageTable
	{
		public int RangeCount;
		public RangeRecord[] RangeRecords;

		public override int indexOf(int glyph_id)
		{
			if (RangeRecords == null)
			{
				return -1;
			}
			int count = System.Math.Min(RangeCount, RangeRecords.Length);
			for (int i = 0; i < count; i++)
			{
				RangeRecord rr = RangeRecords[i];
				if (glyph_id >= rr.StartGlyphID && glyph_id <= rr.EndGlyphID)
				{
					return rr.StartCoverageIndex + glyph_id - rr.StartGlyphID;
				}
			}
			return -1;
		}
	}
}
