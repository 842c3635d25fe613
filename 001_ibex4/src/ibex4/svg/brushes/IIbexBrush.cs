namespace ibex4.svg.brushes
{
	/// <summary>
	/// What fills an SVG shape: a solid colour (IbexSolidBrush) or a gradient (IbexGradientBrush).
	/// </summary>
	internal interface IIbexBrush
	{
	}
}
