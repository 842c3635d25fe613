/*
 * Move-to part; its box and final point come from GPSimplePoint.
 */
namespace ibex4.svg.paths
{
    internal class GPMoveTo : GPSimplePoint
    {
        public GPMoveTo(float ax, float ay) { x = ax; y = ay; }
    }
}
