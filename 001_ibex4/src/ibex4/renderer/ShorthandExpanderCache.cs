/*
 * Builds a table, filled once in the constructor, that maps a property id to the expander object
 * for that shorthand property. get returns the expander for an id. It returns null when the id is
 * out of range or when no expander is registered for that property. A null result therefore means
 * the id has no shorthand expansion here.
 */
using ibex4.constants;
using ibex4.properties;
using ibex4.properties.shorthand;

namespace ibex4.renderer {
    // Holds one expander per shorthand property, indexed by the property's id.
    internal class ShorthandExpanderCache {
        private ShortHandPropertyExpander[] _expanders;
        public ShorthandExpanderCache() {
            // The size 344 must be greater than every ePropName value used as an index below, or
            // the constructor throws IndexOutOfRangeException. Slots that are never assigned stay
            // null.
            _expanders = new ShortHandPropertyExpander[344];

            _expanders[(int)ePropName.Background] = new BackgroundProperty();
            _expanders[(int)ePropName.BackgroundPosition] = new BackgroundPositionProperty();
            _expanders[(int)ePropName.Border] = new BorderProperty();
            _expanders[(int)ePropName.BorderBottom] = new BorderBottomProperty();
            _expanders[(int)ePropName.BorderLeft] = new BorderLeftProperty();
            _expanders[(int)ePropName.BorderRight] = new BorderRightProperty();
            _expanders[(int)ePropName.BorderStyle] = new BorderStyleProperty();
            _expanders[(int)ePropName.BorderColor] = new BorderColorProperty();
            _expanders[(int)ePropName.BorderSpacing] = new BorderSpacingProperty();
            _expanders[(int)ePropName.BorderTop] = new BorderTopProperty();
            _expanders[(int)ePropName.BorderWidth] = new BorderWidthProperty();
            _expanders[(int)ePropName.BorderBreak] = new BorderBreakProperty();
            _expanders[(int)ePropName.Font] = new FontProperty();
            _expanders[(int)ePropName.Margin] = new MarginProperty();
            _expanders[(int)ePropName.Padding] = new PaddingProperty();
            _expanders[(int)ePropName.PageBreakAfter] = new PageBreakAfterProperty();
            _expanders[(int)ePropName.PageBreakBefore] = new PageBreakBeforeProperty();
            _expanders[(int)ePropName.BreakInside] = new PageBreakInsideProperty();
            _expanders[(int)ePropName.Position] = new PositionProperty();
            _expanders[(int)ePropName.Size] = new SizeProperty();
            _expanders[(int)ePropName.VerticalAlign] = new VerticalAlignProperty();
            _expanders[(int)ePropName.Whitespace] = new WhiteSpaceShorthandExpander();

            _expanders[(int)ePropName.TextDecoration] = new TextDecorationProperty();
            _expanders[(int)ePropName.BleedWidth] = new BleedWidthProperty();
            _expanders[(int)ePropName.TrimWidth] = new TrimWidthProperty();
        }

        public ShortHandPropertyExpander get(int id) {
            // The bounds check gives null instead of an exception for ids that are negative or too
            // large; for example, get(-1) and get(344) both return null.
            if (id < 0 || id >= _expanders.Length) {
                return null;
            }
            else
                return _expanders[id];
        }
    }
}
