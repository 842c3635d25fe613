/*
 * Cubic Bezier segment holding its start, two control points and end. Its end serves as the final
 * point for marker orientation. The bounding box is the curve's tight extent rather than the hull
 * of its control points: each axis is measured separately, from the end points plus any interior
 * turning points of the curve, and the result either sets or widens the running box.
 */
using System;

namespace ibex4.svg.paths
{
    internal class GPCurveTo : GPPoint, IGetFinalPoint
    {
        public float start_x, start_y;
        public SvgPoint end;
        public float x1, y1, x2, y2;

        public GPCurveTo(float astart_x, float astart_y, float aend_x, float aend_y, float ax1, float ay1, float ax2, float ay2)
        {
            start_x = astart_x;
            start_y = astart_y;
            end = new SvgPoint(aend_x, aend_y);
            x1 = ax1;
            y1 = ay1;
            x2 = ax2;
            y2 = ay2;
        }

        public GPCurveTo(SvgPoint astart, SvgPoint aend, SvgPoint control1, SvgPoint control2)
        {
            start_x = astart.x;
            start_y = astart.y;
            end = aend;
            x1 = control1.x;
            y1 = control1.y;
            x2 = control2.x;
            y2 = control2.y;
        }

        public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first)
        {
            float left, right, top, bottom;
            // x and y are independent cubics, so each axis gets its own extent.
            curveExtent(start_x, x1, x2, end.x, out left, out right);
            float width = right - left;

            curveExtent(start_y, y1, y2, end.y, out top, out bottom);
            float height = bottom - top;

            // left plus width equals right, and top plus height equals bottom.
            if (first) { top_left.x = left; top_left.y = top; bottom_right.x = left + width; bottom_right.y = top + height; }
            else
            {
                top_left.x = (float)Math.Min(top_left.x, left); top_left.y = (float)Math.Min(top_left.y, top);
                bottom_right.x = (float)Math.Max(bottom_right.x, left + width); bottom_right.y = (float)Math.Max(bottom_right.y, top + height);
            }
        }

        private static void curveExtent(float p0, float p1, float p2, float p3, out float min, out float max)
        {
            // The end points always lie on the curve, so they seed the range.
            min = Math.Min(p0, p3);
            max = Math.Max(p0, p3);
            // the curve turns where its derivative 3 (a t^2 + b t + c) is zero; -1 marks no turn
            double a = -p0 + 3.0 * p1 - 3.0 * p2 + p3;
            double b = 2.0 * (p0 - 2.0 * p1 + p2);
            double c = p1 - p0;
            double[] roots = new double[] { -1.0, -1.0 };
            // With a near zero the derivative is linear and has one root; with b also near zero
            // there is no turn. For p0=0, p1=1, p2=1, p3=0 this gives a=0, b=-2, c=1, so t=0.5 and
            // the value is 0.75. The maximum is therefore 0.75, not the control value 1.
            if (Math.Abs(a) < 1e-12)
            {
                if (Math.Abs(b) >= 1e-12)
                {
                    roots[0] = -c / b;
                }
            }
            else
            {
                double disc = b * b - 4.0 * a * c;
                // A negative discriminant means the axis has no turning point, so only the end
                // points count.
                if (disc >= 0)
                {
                    double s = Math.Sqrt(disc);
                    roots[0] = (-b + s) / (2.0 * a);
                    roots[1] = (-b - s) / (2.0 * a);
                }
            }
            foreach (double t in roots)
            {
                // Only interior t values matter, since the end points are already counted; the -1
                // markers drop out here.
                if (t <= 0 || t >= 1)
                {
                    continue;
                }
                double u = 1 - t;
                float v = (float)(u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3);
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
        }

        public SvgPoint getFinalPoint() => end;
    }
}
