/*
 * Give positions 0 to 3 of a rectangle's corner coordinates, in this order: lower-left x,
 * lower-left y, upper-right x, upper-right y.
 */
namespace ibex4.constants
{
    internal class PageConstants
    {
        public const int LOWER_LEFT_X = 0;

        public const int LOWER_LEFT_Y = 1;

        public const int UPPER_RIGHT_X = 2;

        public const int UPPER_RIGHT_Y = 3;
    }
}
