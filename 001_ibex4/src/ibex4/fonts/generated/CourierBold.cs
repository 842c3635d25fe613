namespace ibex4.fonts.generated
{
	/// <summary>
	/// Metrics of the standard PDF font Courier-Bold (1/1000 em), from the AFM file of NimbusMonoPS-Bold,
	/// its metric-compatible counterpart. Widths (the same as Courier's) and kerning pairs are by code in WinAnsiEncoding;
	/// ascender and descender are the top of "d" and bottom of "p".
	/// </summary>
	internal class CourierBold : LogicalStandardFont
	{
		// first code, second code, adjustment
		private static readonly int[] KERNING_PAIRS = new int[]
		{
		};

		public CourierBold()
		{
			setBaseFont("Courier-Bold");
			setUniqueName("Courier-Bold");
			setAscender(603);
			setDescender(-196);
			setCapHeight(583);
			setWidths(Courier.WIDTHS);
			setKerningPairs(KERNING_PAIRS);
		}
	}
}
