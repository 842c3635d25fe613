using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class MarginProperty : FourPartPropertyExpander
	{

		public MarginProperty() : base((short)IIDs.MARGIN_TOP, (short)IIDs.MARGIN_RIGHT,
			(short)IIDs.MARGIN_BOTTOM, 
			(short)IIDs.MARGIN_LEFT,
			0,
			0, 0, 
			0,
			PrecisionLevels.MARGIN)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "margin";
		}
		
	}
}
