/*
 * Placeholder node whose type name is "null" and which adds no other behaviour.
 */
namespace ibex4.svg.nodes
{
	class NullNode : Node
	{
	    public override string getTypeName()
        {
            return "null";
        }
    }
}
