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
            var left = Math.Min(start.x, end.x);
            var width = rx;
            var top = Math.Min(start.y, end.y);
            var height = ry;
            if (first) { top_left.x = left; top_left.y = top; bottom_right.x = left + width; bottom_right.y = top + height; }
            else
            {
                top_left.x = (float)Math.Min(top_left.x, left); top_left.y = (float)Math.Min(top_left.y, top);
                bottom_right.x = (float)Math.Max(bottom_right.x, left + width); bottom_right.y = (float)Math.Max(bottom_right.y, top + height);
            }
        }
    }
}
