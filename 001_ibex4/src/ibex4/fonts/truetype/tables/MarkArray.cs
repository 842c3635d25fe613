namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// The MarkArray of a mark-to-base subtable: for each covered mark, its class and its anchor
	/// (offset from the start of the MarkArray, and the anchor read from there).
	/// </summary>
	internal class MarkArray
	{
		public int MarkCount;
		public int[] Classs;
		public int[] AnchorTableOffset;
		public AnchorTable[] AnchorTables;
	}
}
