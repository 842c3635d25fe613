/*
 * Inherited font-size property that defaults to 10.0 and is given a pt unit.
 */
using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    internal class FontSizeProperty : StringProperty
    {
        public FontSizeProperty(Node node) : base("font-size", node, "10.0", "pt", Inheritance.INHERITED)
        {
        }

        public override string getString()
        {
            string font_size = base.getString();

            // A px suffix is relabelled pt with the number unchanged, so "12px" becomes "12pt".
            if (font_size.EndsWith("px"))
            {
                font_size = font_size.Substring(0, font_size.Length - 2) + "pt";
            }

            return font_size;
        }
    }
}
