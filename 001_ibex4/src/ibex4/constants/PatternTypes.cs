/*
 * Numeric codes 1 and 2 for tiling and smooth-shading patterns.
 */
namespace ibex4.constants
{
    internal abstract class PatternTypes
    {
        public const int TILING = 1;

        public const int SMOOTH_SHADING = 2;
    }
}
