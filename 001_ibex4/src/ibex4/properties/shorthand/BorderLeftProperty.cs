/*
 * Expands the border-left shorthand into the left width, style and colour properties, using the
 * token matching in AnyBorderShorthandPropertyExpander.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class BorderLeftProperty : AnyBorderShorthandPropertyExpander
	{
		public BorderLeftProperty() : base(IIDs.BORDER_LEFT_WIDTH, 
			IIDs.BORDER_LEFT_STYLE, IIDs.BORDER_LEFT_COLOR, 
			PrecisionLevels.BORDER_LEFT)
		{
		}

		public override string getName()
		{
            return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-left";
		}

    }
}
