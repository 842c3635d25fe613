/*
 * Circle part whose bounding box is the square from the centre minus r to the centre plus r. The
 * box is set outright for the first part and otherwise merged into the running box.
 */
using System;

namespace ibex4.svg.paths
{
    internal class GPCircle : GPPart
    {
        public float cx, cy, r;
        public GPCircle(float acx, float acy, float ar) { cx = acx; cy = acy; r = ar; }

        public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first)
        {
            // For example cx=5, cy=5, r=2 gives (3,3) to (7,7).
            if (first) { top_left.x = cx - r; top_left.y = cy - r; bottom_right.x = cx + r; bottom_right.y = cy + r; }
            else
            {
                top_left.x = Math.Min(top_left.x, cx - r); top_left.y = Math.Min(top_left.y, cy - r);
                bottom_right.x = Math.Max(bottom_right.x, cx + r); bottom_right.y = Math.Max(bottom_right.y, cy + r);
            }
        }
    }
}
