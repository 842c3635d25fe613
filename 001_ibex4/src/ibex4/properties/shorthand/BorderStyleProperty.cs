using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
	internal class BorderStyleProperty : FourPartPropertyExpander
	{
		public BorderStyleProperty() : base((short)IIDs.BORDER_TOP_STYLE, 
			(short)IIDs.BORDER_RIGHT_STYLE, (short)IIDs.BORDER_BOTTOM_STYLE, 
			(short)IIDs.BORDER_LEFT_STYLE,
			(short)IIDs.BORDER_BEFORE_STYLE,
			(short)IIDs.BORDER_END_STYLE, (short)IIDs.BORDER_AFTER_STYLE, 
			(short)IIDs.BORDER_START_STYLE,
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
