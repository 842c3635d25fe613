using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class BorderWidthProperty : FourPartPropertyExpander
	{
		public BorderWidthProperty() : base((short)IIDs.BORDER_TOP_WIDTH, 
			(short)IIDs.BORDER_RIGHT_WIDTH, (short)IIDs.BORDER_BOTTOM_WIDTH, 
			(short)IIDs.BORDER_LEFT_WIDTH,
			(short)IIDs.BORDER_BEFORE_WIDTH,
			(short)IIDs.BORDER_END_WIDTH, (short)IIDs.BORDER_AFTER_WIDTH, 
			(short)IIDs.BORDER_START_WIDTH,
			PrecisionLevels.BORDER_WIDTH)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-width";
		}

    }
}
