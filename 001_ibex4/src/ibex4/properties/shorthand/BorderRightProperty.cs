/*
 * Expands the border-right shorthand into the right width, style and colour properties through
 * AnyBorderShorthandPropertyExpander.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class BorderRightProperty : AnyBorderShorthandPropertyExpander
	{
		public BorderRightProperty() : base(IIDs.BORDER_RIGHT_WIDTH,
			IIDs.BORDER_RIGHT_STYLE, IIDs.BORDER_RIGHT_COLOR, PrecisionLevels.BORDER_RIGHT)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-right";
		}
    }
}
