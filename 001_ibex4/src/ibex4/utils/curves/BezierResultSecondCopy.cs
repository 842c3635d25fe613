/*
 * Holds the two control points of a Bezier curve segment, each starting as a new XY.
 */
using ibex4.constants;
using ibex4.logical;

namespace ibex4.utils.curves
{
    internal class BezierResult
    {
        public XY control1 = new XY();
        public XY control2 = new XY();
    }
}
