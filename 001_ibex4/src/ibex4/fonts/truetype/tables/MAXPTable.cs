namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// The 'maxp' table: the number of glyphs in the font.
	/// </summary>
	internal class MAXPTable
	{
		public int numberOfGlyphs;
	}
}
