/*
 * String property for stroke-linecap on a node, defaulting to butt.
 */
using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    class StrokeLineCapProperty : StringProperty
    {
        public StrokeLineCapProperty(Node node)
            : base("stroke-linecap", node, "butt", true)
        {
        }
    }
}
