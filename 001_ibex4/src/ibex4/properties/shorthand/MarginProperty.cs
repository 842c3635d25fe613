/*
 * Expands the margin shorthand into the four physical margins. All four relative ids are passed as
 * 0.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class MarginProperty : FourPartPropertyExpander
	{

		public MarginProperty() : base(IIDs.MARGIN_TOP, IIDs.MARGIN_RIGHT,
			IIDs.MARGIN_BOTTOM, 
			IIDs.MARGIN_LEFT,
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
