/*
 * Expands the border-style shorthand into the four physical side styles. Each is paired with its
 * relative style in the order before, end, after, start.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
	internal class BorderStyleProperty : FourPartPropertyExpander
	{
		public BorderStyleProperty() : base(IIDs.BORDER_TOP_STYLE, 
			IIDs.BORDER_RIGHT_STYLE, IIDs.BORDER_BOTTOM_STYLE, 
			IIDs.BORDER_LEFT_STYLE,
			IIDs.BORDER_BEFORE_STYLE,
			IIDs.BORDER_END_STYLE, IIDs.BORDER_AFTER_STYLE, 
			IIDs.BORDER_START_STYLE,
			PrecisionLevels.BORDER_STYLE)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-style";
		}

    }
}
