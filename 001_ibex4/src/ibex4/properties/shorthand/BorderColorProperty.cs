/*
 * Expands the border-color shorthand into colour properties on all four sides, with each physical
 * side paired with its relative side: top with before, right with end, bottom with after, left
 * with start.
 */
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

		public BorderColorProperty() : base(IIDs.BORDER_TOP_COLOR, 
			IIDs.BORDER_RIGHT_COLOR,
			IIDs.BORDER_BOTTOM_COLOR, IIDs.BORDER_LEFT_COLOR,
			IIDs.BORDER_BEFORE_COLOR,
			IIDs.BORDER_END_COLOR, IIDs.BORDER_AFTER_COLOR, 
			IIDs.BORDER_START_COLOR,
			PrecisionLevels.BORDER_COLOR)
		{
		}

    }
}
