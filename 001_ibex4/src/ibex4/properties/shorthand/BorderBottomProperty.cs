/*
 * Expands the border-bottom shorthand into the bottom width, style and colour properties, using
 * the parsing that AnyBorderShorthandPropertyExpander provides.
 */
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

        public BorderBottomProperty() : base(IIDs.BORDER_BOTTOM_WIDTH,
            IIDs.BORDER_BOTTOM_STYLE, IIDs.BORDER_BOTTOM_COLOR,
            PrecisionLevels.BORDER_BOTTOM)
        {
        }

    }
}
