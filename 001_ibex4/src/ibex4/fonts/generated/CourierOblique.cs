namespace ibex4.fonts.generated
{
	/// <summary>
	/// Metrics of the standard PDF font Courier-Oblique (1/1000 em), from the AFM file of NimbusMonoPS-Italic,
	/// its metric-compatible counterpart. Widths (the same as Courier's) and kerning pairs are by code in WinAnsiEncoding;
	/// ascender and descender are the top of "d" and bottom of "p".
	/// </summary>
	internal class CourierOblique : LogicalStandardFont
	{
		// first code, second code, adjustment
		private static readonly int[] KERNING_PAIRS = new int[]
		{
		};

		public CourierOblique()
		{
			setBaseFont("Courier-Oblique");
			setUniqueName("Courier-Oblique");
			setAscender(603);
			setDescender(-182);
			setCapHeight(563);
			setWidths(Courier.WIDTHS);
			setKerningPairs(KERNING_PAIRS);
		}
	}
}
