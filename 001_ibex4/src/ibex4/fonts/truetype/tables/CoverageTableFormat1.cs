namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// Coverage table format 1: the covered glyph ids in order; the coverage index is the position in the array.
	/// </summary>
	internal class CoverageTableFormat1 : CoverageTable
	{
		public int GlyphCount;
		public int[] GlyphArray;

		public override int indexOf(int glyph_id)
		{
			if (GlyphArray == null)
			{
				return -1;
			}
			int count = System.Math.Min(GlyphCount, GlyphArray.Length);
			for (int i = 0; i < count; i++)
			{
				if (GlyphArray[i] == glyph_id)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
