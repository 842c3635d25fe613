/*
 * Numeric properties for the x, cx, cy, r, y and z-index attributes of a node. Each class only
 * passes its attribute name and a default of 0 to NumericProperty, so whatever parsing is done
 * comes from that base class.
 */
using ibex4.svg.nodes;
using ibex4.exceptions;
using ibex4.regularex;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.svg.properties
{
    class XProperty : NumericProperty
    {
        public XProperty(Node node) : base("x", node, 0)
        {
        }
        
    }

    class CXProperty : NumericProperty
    {
        public CXProperty(Node node) : base("cx", node, 0)
        {
        }
    }

    class CYProperty : NumericProperty
    {
        public CYProperty(Node node) : base("cy", node, 0)
        {
        }
    }

    class RProperty : NumericProperty
    {
        public RProperty(Node node) : base("r", node, 0)
        {
        }
    }

    class YProperty : NumericProperty
    {
        public YProperty(Node node) : base("y", node, 0)
        {
        }
    }

    class ZIndexProperty : NumericProperty
    {
        public ZIndexProperty(Node node) : base("z-index", node, 0)
        {
        }
    }

}
