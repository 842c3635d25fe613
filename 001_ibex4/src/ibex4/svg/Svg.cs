namespace ibex4.svg
{
	/// <summary>
	/// Names of the SVG opacity attributes.
	/// </summary>
	internal static class Svg
	{
		public const string Opacity = "opacity";
		public const string FillOpacity = "fill-opacity";
		public const string StrokeOpacity = "stroke-opacity";
	}
}
