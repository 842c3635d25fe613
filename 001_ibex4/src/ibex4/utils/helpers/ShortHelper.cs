/*
 * Returns the larger of two shorts, or b when they are equal.
 */
namespace ibex4.utils.helpers
{
    internal class ShortHelper
    {
        private ShortHelper()
        {
        }

        public static short Max(short a, short b)
        {
            return a > b ? a : b;
        }
    }
}
