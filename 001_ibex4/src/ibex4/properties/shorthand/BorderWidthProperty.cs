/*
 * Expands the border-width shorthand into width properties on all four sides. Each physical id is
 * paired with its relative one: top with before, right with end, bottom with after, left with
 * start.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class BorderWidthProperty : FourPartPropertyExpander
	{
		public BorderWidthProperty() : base(IIDs.BORDER_TOP_WIDTH, 
			IIDs.BORDER_RIGHT_WIDTH, IIDs.BORDER_BOTTOM_WIDTH, 
			IIDs.BORDER_LEFT_WIDTH,
			IIDs.BORDER_BEFORE_WIDTH,
			IIDs.BORDER_END_WIDTH, IIDs.BORDER_AFTER_WIDTH, 
			IIDs.BORDER_START_WIDTH,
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
