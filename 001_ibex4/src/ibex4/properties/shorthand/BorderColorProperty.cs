using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class BorderColorProperty : FourPartPropertyExpander
	{
		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-color";
		}

		public BorderColorProperty() : base((short)IIDs.BORDER_TOP_COLOR, 
			(short)IIDs.BORDER_RIGHT_COLOR,
			(short)IIDs.BORDER_BOTTOM_COLOR, (short)IIDs.BORDER_LEFT_COLOR,
			(short)IIDs.BORDER_BEFORE_COLOR,
			(short)IIDs.BORDER_END_COLOR, (short)IIDs.BORDER_AFTER_COLOR, 
			(short)IIDs.BORDER_START_COLOR,
			PrecisionLevels.BORDER_COLOR)
		{
		}

    }
}
