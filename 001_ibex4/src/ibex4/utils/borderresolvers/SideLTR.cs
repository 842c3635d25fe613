/*
 * Copies one border side of an object (style, uncollapsed width and colour) and tags it with a
 * caller-given border_collapsed_from value. If the object has no borders, or the column-offset
 * form finds no entry with that offset, the side stays at style none, width 0 and a null colour.
 */
using ibex4.color;
using ibex4.logical;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.utils.borderresolvers
{
    /// <summary>
    /// Used for caching border values
    /// </summary>
    internal class SideLTR
    {
        /// <summary>
        /// Only style is assigned; width, colour and from keep their type defaults.
        /// </summary>
        public SideLTR()
        {
            style = border_style.none;
        }

        public SideLTR(ObjectWithAttributes source, border_side side, border_collapsed_from isfrom)
        {
            // Defaults are set before the null check so that an early return leaves a none side.
            style = border_style.none;
            width_uncollapsed = 0;
            color = null;
            from = isfrom;
            var b = source.getBorders();

            if (b == null)
            {
                return;
            }

            switch (side)
            {
                case border_side.top:
                {
                    style = b.style_top;
                    width_uncollapsed = b.width_top_uncollapsed;
                    color = b.color_top;
                    break;
                }
                case border_side.bottom:
                {
                    style = b.style_bottom;
                    width_uncollapsed = b.width_bottom_uncollapsed;
                    color = b.color_bottom;
                    break;
                }
                case border_side.left:
                {
                    style = b.style_left;
                    width_uncollapsed = b.width_left_uncollapsed;
                    color = b.color_left;
                    break;
                }
                case border_side.right:
                {
                    style = b.style_right;
                    width_uncollapsed = b.width_right_uncollapsed;
                    color = b.color_right;
                    break;
                }
            }
        }

        /// <summary>
        /// For top and bottom, the border entries form a chain through next, and the one whose
        /// column_offset matches is used. Left and right take the head entry without searching.
        /// </summary>
        public SideLTR(ObjectWithAttributes source, border_side side, border_collapsed_from isfrom, int column_offset)
        {
            style = border_style.none;
            width_uncollapsed = 0;
            color = null;
            from = isfrom;
            var b = source.getBorders();

            if (b == null)
            {
                return;
            }

            if (((side == border_side.top) || (side == border_side.bottom)))
            {
                // If no entry in the chain has the requested offset, b ends as null and the early
                // return keeps the defaults; for example, entries at offsets 0 and 2 with a
                // request for 1.
                while ((b) != null && (b.column_offset != column_offset))
                {
                    b = b.next;
                }
            }

            if (b == null)
            {
                return;
            }

            switch (side)
            {
                case border_side.top:
                {
                    style = b.style_top;
                    width_uncollapsed = b.width_top_uncollapsed;
                    color = b.color_top;
                    break;
                }
                case border_side.bottom:
                {
                    style = b.style_bottom;
                    width_uncollapsed = b.width_bottom_uncollapsed;
                    color = b.color_bottom;
                    break;
                }
                case border_side.left:
                {
                    style = b.style_left;
                    width_uncollapsed = b.width_left_uncollapsed;
                    color = b.color_left;
                    break;
                }
                case border_side.right:
                {
                    style = b.style_right;
                    width_uncollapsed = b.width_right_uncollapsed;
                    color = b.color_right;
                    break;
                }
            }
        }

        /// <summary>
        /// True only for none, so a hidden side gives false here and true from getIsHidden.
        /// </summary>
        public bool getIsNone()
        {
            return style == border_style.none;
        }

        public bool getIsHidden()
        {
            return style == border_style.hidden;
        }

        /// <summary>
        /// Width before collapse; 0 when no entry applied.
        /// </summary>
        public int width_uncollapsed;
        public FOColour color;
        /// <summary>
        /// Origin tag as given by the caller, kept even when no border was found.
        /// </summary>
        public border_collapsed_from from;
        public border_style style;
    }
}
