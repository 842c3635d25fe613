/*
 * Abstract Node subclass that declares nothing beyond a protected parameterless constructor.
 */
using ibex4.collections;
using ibex4.logging;
using ibex4.svg.properties;
using ibex4.svg.pens;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils.helpers;


namespace ibex4.svg.nodes
{
    abstract class UnsupportedNode : Node
    {
        protected UnsupportedNode()
        {
        }

        
    }
}
