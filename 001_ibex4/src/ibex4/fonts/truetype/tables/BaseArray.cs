namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// The BaseArray of a mark-to-base subtable: one record for each covered base glyph.
	/// </summary>
	internal class BaseArray
	{
		public int BaseCount;
		public BaseRecord[] BaseRecords;
	}
}
