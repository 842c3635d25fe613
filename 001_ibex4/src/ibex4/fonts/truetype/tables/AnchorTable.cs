namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// An OpenType anchor: its format and its x and y coordinates in font units.
	/// </summary>
	internal class AnchorTable
	{
		public int AnchorFormat;
		public int XCoordinate;
		public int YCoordinate;
	}
}
