using ibex4.svg.nodes;
using ibex4.regularex;
using ibex4.logging;

namespace ibex4.svg.properties
{
    class StrokeOpacityProperty : NumericProperty
    {
        /// <summary>
        /// A default of 1 leaves strokes fully opaque when stroke-opacity is unset.
        /// </summary>
        public StrokeOpacityProperty(Node node) : base("stroke-opacity", "opacity", node, 1) // happens to be positive in this case
        {
        }
    }

    class FillOpacityProperty : NumericProperty
    {
        /// <summary>
        /// A default of 1 leaves fills fully opaque when fill-opacity is unset.
        /// </summary>
        public FillOpacityProperty(Node node) : base(Svg.FillOpacity, Svg.Opacity, node, 1) // happens to be positive in this case
        {
        }

    }
}
