/*
 * SVG polygon node that only reports its type name.
 */
namespace ibex4.svg.nodes
{
    internal class PolygonNode : Node
    {
        //--------------------------------------------------------------------------------
        // abstract/implemented methods

        public override string getTypeName() => "polygon";

    }
}
