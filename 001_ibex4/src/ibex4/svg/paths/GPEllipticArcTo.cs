/*
 * SVG elliptical arc segment from start to end, with radii, axis rotation in degrees and the two
 * flags; end is its final point. Its bounding box holds both end points plus those of the four
 * ellipse points where x or y peaks that lie within the swept part. The centre, the corrected
 * radii and the signed angular extent come from SvgRenderer.GetCalculatedArcValues.
 */
using System;
using ibex4.svg;

namespace ibex4.svg.paths
{
    internal class GPEllipticArcTo : GPPoint, IGetFinalPoint
    {
        public float rx, ry, x_axis_rotation;
        public bool large_arc_flag, sweep_flag;
        public SvgPoint start, end;

        public GPEllipticArcTo(
              SvgPoint astart
            , float arx
            , float ary
            , float ax_axis_rotation
            , bool alarge_arc_flag
            , bool asweep_flag
            , SvgPoint aend)
        {
            rx = arx;
            ry = ary;
            x_axis_rotation = ax_axis_rotation;
            large_arc_flag = alarge_arc_flag;
            sweep_flag = asweep_flag;
            start = astart;
            end = aend;
        }

        public SvgPoint getFinalPoint() => end;

        public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first)
        {
            // the end points, and the points of the ellipse where x or y turns that lie on the arc
            ArcParameters arc = SvgRenderer.GetCalculatedArcValues(this);
            // The rotation is stored in degrees, so it is turned into radians for the trig calls.
            double cos = Math.Cos(x_axis_rotation * Math.PI / 180.0);
            double sin = Math.Sin(x_axis_rotation * Math.PI / 180.0);
            double start_angle = Math.Atan2(start.y - arc.Cy, start.x - arc.Cx);
            double extent = arc.AngleExtent * Math.PI / 180.0;
            float left = Math.Min(start.x, end.x);
            float right = Math.Max(start.x, end.x);
            float top = Math.Min(start.y, end.y);
            float bottom = Math.Max(start.y, end.y);
            // These are the ellipse parameters where dx/dt and dy/dt are zero, and adding pi gives
            // the opposite extreme. With rotation 0, x_turn is 0, giving (Cx+Rx, Cy), and y_turn
            // is pi/2, giving (Cx, Cy+Ry).
            double x_turn = Math.Atan2(-arc.CorrRy * sin, arc.CorrRx * cos);
            double y_turn = Math.Atan2(arc.CorrRy * cos, arc.CorrRx * sin);
            double[] turns = new double[] { x_turn, x_turn + Math.PI, y_turn, y_turn + Math.PI };
            foreach (double t in turns)
            {
                float px = (float)(arc.Cx + arc.CorrRx * cos * Math.Cos(t) - arc.CorrRy * sin * Math.Sin(t));
                float py = (float)(arc.Cy + arc.CorrRx * sin * Math.Cos(t) + arc.CorrRy * cos * Math.Sin(t));
                // how far round from the start, in the direction of the sweep
                double along = (Math.Atan2(py - arc.Cy, px - arc.Cx) - start_angle) * Math.Sign(extent) % (2 * Math.PI);
                if (along < 0)
                {
                    along += 2 * Math.PI;
                }
                // A point beyond the swept angle is not on the arc and is ignored.
                if (along > Math.Abs(extent))
                {
                    continue;
                }
                left = Math.Min(left, px);
                right = Math.Max(right, px);
                top = Math.Min(top, py);
                bottom = Math.Max(bottom, py);
            }
            float width = right - left;
            float height = bottom - top;
            // Sets the box for the first part, otherwise widens the existing box.
            if (first) { top_left.x = left; top_left.y = top; bottom_right.x = left + width; bottom_right.y = top + height; }
            else
            {
                top_left.x = (float)Math.Min(top_left.x, left); top_left.y = (float)Math.Min(top_left.y, top);
                bottom_right.x = (float)Math.Max(bottom_right.x, left + width); bottom_right.y = (float)Math.Max(bottom_right.y, top + height);
            }
        }
    }
}
