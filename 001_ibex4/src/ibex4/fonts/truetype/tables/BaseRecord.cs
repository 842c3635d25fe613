namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// A base glyph's record: one anchor for each mark class (offsets from the start of the BaseArray, and the anchors).
	/// </summary>
	internal class BaseRecord
	{
		public int[] AnchorTableOffsets;
		public AnchorTable[] AnchorTables;
	}
}
