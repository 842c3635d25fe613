/*
 * Carries a depth given to the constructor and a left-column-smaller flag.
 */
namespace ibex4.formatters
{
    internal class RearrangeAttempt
    {
        public int depth;
        public bool left_col_is_smaller;
        // ---
        public RearrangeAttempt(int adepth)
        {
            depth = adepth;
        }
    }
}
