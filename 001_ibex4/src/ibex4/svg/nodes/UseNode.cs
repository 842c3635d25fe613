/*
 * SVG use node that only supplies its type name.
 */
namespace ibex4.svg.nodes
{
    internal class UseNode : Node
    {
        //--------------------------------------------------------------------------------
        // abstract/implemented methods

        public override string getTypeName() => "use";
    }
}
