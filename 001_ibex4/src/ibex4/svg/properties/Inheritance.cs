namespace ibex4.svg.properties
{
	/// <summary>
	/// Whether an SVG property takes its value from the ancestors when the element does not set it.
	/// </summary>
	internal static class Inheritance
	{
		public const bool INHERITED = true;
	}
}
