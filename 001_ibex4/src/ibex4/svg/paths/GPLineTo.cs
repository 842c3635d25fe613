/*
 * Straight-line part; its box and final point come from GPSimplePoint.
 */
namespace ibex4.svg.paths
{
    internal class GPLineTo : GPSimplePoint
    {
        public GPLineTo(float ax, float ay) { x = ax; y = ay; }
    }
}
