/*
 * Inherited font-style property that defaults to normal.
 */
using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    internal class FontStyleProperty : StringProperty
    {
        public FontStyleProperty(Node node) : base("font-style", node, "normal", Inheritance.INHERITED)
        {
        }
    }
}
