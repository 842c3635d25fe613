namespace ibex4.constants
{
	/// <summary>
	/// The region names that the default flow map assigns flows of the same name to (XSL-FO 1.1, 6.4.19).
	/// </summary>
	internal static class FlowMapRegionNames
	{
		public static readonly string[] names = new string[]
		{
			RegionNames.XSL_REGION_BODY, RegionNames.XSL_REGION_BEFORE, RegionNames.XSL_REGION_AFTER,
			RegionNames.XSL_REGION_START, RegionNames.XSL_REGION_END,
			RegionNames.XSL_BEFORE_FLOAT_SEPARATOR, RegionNames.XSL_FOOTNOTE_SEPARATOR,
			RegionNames.XSL_REGION_EXTENSION_START, RegionNames.XSL_REGION_EXTENSION_END
		};
	}
}
