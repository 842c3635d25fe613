/*
 * Base for parts made of a single point. That point alone sets or widens the box, so a lone point
 * gives a zero-size box.
 */
using System;

namespace ibex4.svg.paths
{
    internal abstract class GPSimplePoint : GPPoint, IGetFinalPoint
    {
        public float x;
        public float y;

        /// <summary>
        /// A fresh SvgPoint is made on each call.
        /// </summary>
        public SvgPoint getFinalPoint() => new SvgPoint(x, y);

        public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first)
        {
            if (first) { top_left.x = x; top_left.y = y; bottom_right.x = x; bottom_right.y = y; }
            else
            {
                top_left.x = Math.Min(top_left.x, x); top_left.y = Math.Min(top_left.y, y);
                bottom_right.x = Math.Max(bottom_right.x, x); bottom_right.y = Math.Max(bottom_right.y, y);
            }
        }
    }
}
