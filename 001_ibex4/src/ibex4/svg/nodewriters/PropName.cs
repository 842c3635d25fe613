using ibex4.constants;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Ids of the FO font properties that SVG text sets on a scratch FO block to find its font.
	/// </summary>
	internal static class PropName
	{
		public const short FONT_FAMILY = Ids.FONT_FAMILY;
		public const short FONT_SIZE = Ids.FONT_SIZE;
		public const short FONT_STYLE = Ids.FONT_STYLE;
		public const short FONT_WEIGHT = Ids.FONT_WEIGHT;
	}
}
