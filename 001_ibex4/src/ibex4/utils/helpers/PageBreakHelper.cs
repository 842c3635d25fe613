/*
 * None gives false, while column and every other break type fall through to true.
 */
using ibex4.constants;

namespace ibex4.utils.helpers
{
    /// <summary>
    /// Used to make processing page-breaks faster
    /// </summary>
    internal abstract class PageBreakHelper
    {
        public static bool causesBreak(BreakType breaker)

        {
            switch (breaker)
            {
                case BreakType.None:
                    return false;
                case BreakType.column:
                    return true;
            }

            return true;
        }
    }
}
