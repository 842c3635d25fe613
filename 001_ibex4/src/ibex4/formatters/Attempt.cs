/*
 * Holds one layout attempt: the page and footnote split solutions, plus footnote counts and score
 * adjustments, all starting null or zero.
 */
using ibex4.layout;

namespace ibex4.formatters
{
    class Attempt
    {
        public Solution pageSplitSolution = null;
        public Solution footnoteSplitSolution = null;
        public int footnotes_attempted = 0;
        public int footnotes_which_fitted = 0;
        public int additional_score_for_foonotes = 0;
        public int reduction_in_score_for_orphan_anchors = 0;
        public int available_b_p_d = 0;
    }
}
