using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class BorderBottomProperty : AnyBorderShorthandPropertyExpander
    {
        public override string getName()
        {
            return getPropertyName();
        }

        public static string getPropertyName()
        {
            return "border-bottom";
        }

        public BorderBottomProperty() : base((short)IIDs.BORDER_BOTTOM_WIDTH,
            (short)IIDs.BORDER_BOTTOM_STYLE, (short)IIDs.BORDER_BOTTOM_COLOR,
            PrecisionLevels.BORDER_BOTTOM)
        {
        }

    }
}
