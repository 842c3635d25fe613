/*
 * Holders for the two cubic control points, in integer XY form and float SvgPoint form.
 */
using ibex4.logical;
using ibex4.svg;

namespace ibex4.utils.curves
{
    internal class BezierResult
    {
        public XY control1;
        public XY control2;
    }

    internal class BezierResultF
    {
        /// <summary>
        /// The float form starts with fresh points, so its fields are never null.
        /// </summary>
        public SvgPoint control1 = new SvgPoint();
        public SvgPoint control2 = new SvgPoint();
    }
}
