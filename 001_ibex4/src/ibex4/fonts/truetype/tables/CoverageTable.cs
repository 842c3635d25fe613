namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// An OpenType coverage table: the glyphs a subtable applies to, each with its coverage index.
	/// </summary>
	internal abstract class CoverageTable
	{
		/** @return the coverage index of the glyph, or -1 if the table does not cover it */
		public abstract int indexOf(int glyph_id);
	}
}
