namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// The 'kern' table: the number of subtables and the subtables.
	/// </summary>
	internal class KerningTable
	{
		public int nTables;
		public KerningSubTable[] subTables;
	}
}
