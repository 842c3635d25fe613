namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// A mark-to-base attachment subtable (GPOS lookup type 4): the coverage of the mark and base
	/// glyphs, the number of mark classes, and the mark and base arrays with their anchors.
	/// </summary>
	internal class Lookup
	{
		public int PosFormat;
		public int MarkCoverage;
		public int BaseCoverage;
		public int ClassCount;
		public int MarkArrayOffset;
		public int BaseArrayOffset;

		public CoverageTable MarkGlyphsCoverageTable;
		public CoverageTable BaseGlyphsCoverageTable;
		public MarkArray MarkGlyphsArray;
		public BaseArray BaseGlyphsArray;
	}
}
