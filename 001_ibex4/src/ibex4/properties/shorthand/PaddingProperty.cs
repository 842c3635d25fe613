/*
 * Expands the padding shorthand into the four physical paddings. These are paired with padding
 * before, end, after and start respectively.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class PaddingProperty : FourPartPropertyExpander
	{
		public PaddingProperty() : base(IIDs.PADDING_TOP, IIDs.PADDING_RIGHT,
			IIDs.PADDING_BOTTOM, IIDs.PADDING_LEFT,
			IIDs.PADDING_BEFORE, IIDs.PADDING_END, IIDs.PADDING_AFTER,
			IIDs.PADDING_START, PrecisionLevels.PADDING)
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
