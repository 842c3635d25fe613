namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// A subtable of the 'kern' table. For format 0, data holds nPairs triples:
	/// left glyph index, right glyph index, kerning value in font units.
	/// </summary>
	internal class KerningSubTable
	{
		public int version;
		public int length;
		public int coverage;
		public int nPairs;
		public int[] data;

		/** The format is the high byte of the coverage field. */
		public int getFormat()
		{
			return (coverage >> 8) & 0xff;
		}

		public void allocateSpaceForPairs(int pairs)
		{
			data = new int[pairs * 3];
		}
	}
}
