/*
 * Inherited font-weight property that defaults to normal.
 */
using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    internal class FontWeightProperty : StringProperty
    {
        public FontWeightProperty(Node node) : base("font-weight", node, "normal", Inheritance.INHERITED)
        {
        }
    }
}
