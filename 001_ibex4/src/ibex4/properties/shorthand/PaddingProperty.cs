using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class PaddingProperty : FourPartPropertyExpander
	{
		public PaddingProperty() : base((short)IIDs.PADDING_TOP, (short)IIDs.PADDING_RIGHT,
			(short)IIDs.PADDING_BOTTOM, (short)IIDs.PADDING_LEFT,
			(short)IIDs.PADDING_BEFORE, (short)IIDs.PADDING_END, (short)IIDs.PADDING_AFTER,
			(short)IIDs.PADDING_START, PrecisionLevels.PADDING)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "padding";
		}
		
	}
}
