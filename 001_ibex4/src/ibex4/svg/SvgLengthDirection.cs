/*
 * Tags a length as vertical, horizontal, or viewport-relative.
 */
namespace ibex4.svg
{
    internal enum SvgLengthDirection
    {
        Vertical,
        Horizontal,
        Viewport
    }
}
