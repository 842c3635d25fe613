/*
 * Abstract holder of MARK_NOT_FOUND, an internal static value of -100000.
 */
namespace ibex4.interfaces
{
    abstract class FontConstants
    {
        protected FontConstants()
        {

        }

        internal static int MARK_NOT_FOUND = -100000;
    }
}
