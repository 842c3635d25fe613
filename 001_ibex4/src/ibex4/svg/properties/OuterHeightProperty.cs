/*
 * Binds OuterProperty to the height attribute, so the parsing rules there govern outer SVG
 * heights.
 */
using ibex4.svg.nodes;
using ibex4.exceptions;
using ibex4.regularex;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.svg.properties
{
    class OuterHeightProperty : OuterProperty
    {
        public OuterHeightProperty(SvgNode node) : base(node, "height")
        {
        }
    }
}
