/*
 * Builds an SVG rect outline as one closed path. It runs clockwise from (x+rx, y) along the top,
 * down the right, along the bottom and up the left. The straight edges stop rx or ry short of each
 * corner, and four cubic corners join them, with control points taken from
 * Bezier.calculateControlPoints.
 */
using ibex4.utils.curves;
using ibex4.renderer;
using ibex4.svg.paths;
using ibex4.svg.nodes;

namespace ibex4.svg.nodewriters
{
    internal class RectNodeWriter : NodeWriter
    {
        public override IbexGraphicsPath getGraphicsPath(RenderingContext rc, Node node)
        {
            var result = new IbexGraphicsPath();

            float x = node.getX();
            float y = node.getY();

            float rx = node.getRX();
            float ry = node.getRY();

            float width = node.getWidth();
            float height = node.getHeight();


            // Each corner pairs the point where one edge stops with the point where the next
            // begins. With x=y=0, width=100 and rx=ry=10 this gives (90,0) and (100,10).
            SvgPoint clockwise_end = new SvgPoint(x + width - rx, y);                                  // the original "to" command
            SvgPoint clockwise_control = new SvgPoint(x + width, y + ry);

            // Only rx is passed as the radius, and the clockwise flag alternates false, true,
            // false, true around the corners. In the example the first corner gets controls
            // (95.52,0) and (100,4.48).
            BezierResultF curve1 = Bezier.calculateControlPoints(false, clockwise_end, clockwise_control, rx);

            SvgPoint b_end = new SvgPoint(x + width, y + height - ry);                              // the original "to" command
            SvgPoint b_control = new SvgPoint(x + width - rx, y + height);

            BezierResultF curve2 = Bezier.calculateControlPoints(true, b_end, b_control, rx);

            SvgPoint c_end = new SvgPoint(x + rx, y + height);                                 // the original "to" command
            SvgPoint c_control = new SvgPoint(x, y + height - ry);

            BezierResultF curve3 = Bezier.calculateControlPoints(false, c_end, c_control, rx);

            SvgPoint d_end = new SvgPoint(x, y + ry);                               // the original "to" command
            SvgPoint d_control = new SvgPoint(x + rx, y);

            BezierResultF curve4 = Bezier.calculateControlPoints(true, d_end, d_control, rx);

            // Each curve ends at the point used as its control argument above, so the curves meet
            // the next straight edge exactly. With rx=ry=0 the corners collapse to zero-length
            // curves.
            result.moveTo(x + rx, y, MoveType.Absolute)
            .lineTo(x + width - rx, y, MoveType.Absolute)
            .curveToCubic(new SvgPoint(x + width, y + ry), curve1.control1, curve1.control2)
            .lineTo(x + width, y + height - ry, MoveType.Absolute)
            .curveToCubic(new SvgPoint(x + width - rx, y + height), curve2.control1, curve2.control2)
            .lineTo(x + rx, y + height, MoveType.Absolute)
            .curveToCubic(new SvgPoint(x, y + height - ry), curve3.control1, curve3.control2)
            .lineTo(x, y + ry, MoveType.Absolute)
            .curveToCubic(new SvgPoint(x + rx, y), curve4.control1, curve4.control2)
            .closePath();

            return result;
        }
    }
}
