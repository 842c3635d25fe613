/*
 * SVG rect node that names its type and reports that it supports transforms.
 */
namespace ibex4.svg.nodes
{
    internal class RectNode : Node
    {
        //--------------------------------------------------------------------------------
        // abstract/implemented/overridden methods

        public override string getTypeName() => "rect";

        public override bool getSupportsTransform() => true;

    }
}
