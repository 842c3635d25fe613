/*
 * Expands the border-top shorthand into the top width, style and colour properties through
 * AnyBorderShorthandPropertyExpander.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class BorderTopProperty : AnyBorderShorthandPropertyExpander
	{
		public BorderTopProperty() : base(IIDs.BORDER_TOP_WIDTH, 
			IIDs.BORDER_TOP_STYLE, IIDs.BORDER_TOP_COLOR, 
			PrecisionLevels.BORDER_TOP)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-top";
		}

    }
}
