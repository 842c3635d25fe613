/*
 * Ellipse part holding a centre, a width, a height and pre-translation offsets. The box treats
 * width and height as distances from the centre on each side, so it is twice their size.
 */
using System;

namespace ibex4.svg.paths
{
    internal class GPEllipse : GPPart
    {
        //--------------------------------------------------------------------------------
        // properties

        public float cx, cy;
        public float width, height;
        public float pre_translate_x, pre_translate_y;

        //--------------------------------------------------------------------------------
        // constructor

        public GPEllipse(float acx, float acy, float awidth, float aheight, float apre_translate_x, float apre_translate_y)
        {
            cx = acx;
            cy = acy;
            width = awidth;
            height = aheight;
            pre_translate_x = apre_translate_x;
            pre_translate_y = apre_translate_y;
        }

        public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first)
        {
            // For example cx=10, width=3 gives x from 7 to 13.
            if (first) { top_left.x = cx - width; top_left.y = cy - height; bottom_right.x = cx + width; bottom_right.y = cy + height; }
            else
            {
                top_left.x = Math.Min(top_left.x, cx - width); top_left.y = Math.Min(top_left.y, cy - height);
                bottom_right.x = Math.Max(bottom_right.x, cx + width); bottom_right.y = Math.Max(bottom_right.y, cy + height);
            }
        }
    }
}
