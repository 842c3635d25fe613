/*
 * Holds the three scaling keywords as strings: to fit, down to fit and up to fit.
 */
namespace ibex4.constants
{
    internal abstract class ScalingConstants
    {
        public static string SCALE_TO_FIT = "scale-to-fit";

        public static string SCALE_DOWN_TO_FIT = "scale-down-to-fit";

        public static string SCALE_UP_TO_FIT = "scale-up-to-fit";
    }
}
