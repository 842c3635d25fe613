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
            var left = (float)Math.Min(start_x, end.x);
            var width = (float)Math.Abs(start_x - end.x);

            var top = (float)Math.Min(start_y, end.y);
            var height = (float)Math.Abs(start_y - end.y);

            if (first) { top_left.x = left; top_left.y = top; bottom_right.x = left + width; bottom_right.y = top + height; }
            else
            {
                top_left.x = (float)Math.Min(top_left.x, left); top_left.y = (float)Math.Min(top_left.y, top);
                bottom_right.x = (float)Math.Max(bottom_right.x, left + width); bottom_right.y = (float)Math.Max(bottom_right.y, top + height);
            }
        }

        public SvgPoint getFinalPoint() => end;
    }
}
