/*
 * String property for stroke-linejoin on a node, defaulting to miter.
 */
using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    class StrokeLineJoinProperty : StringProperty
    {
        public StrokeLineJoinProperty(Node node)
            : base("stroke-linejoin", node, "miter", true)
        {
        }

    }
}
