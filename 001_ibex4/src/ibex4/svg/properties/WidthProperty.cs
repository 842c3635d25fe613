using ibex4.svg.nodes;
using ibex4.exceptions;
using ibex4.regularex;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.svg.properties
{
    class WidthProperty : NumericProperty
    {
        /// <summary>
        /// Numeric wrapper for the node's width attribute, passing 0 to the base.
        /// </summary>
        public WidthProperty(Node node) : base("width", node, 0) // happens to be positive in this case
        {
        }

    }
}
