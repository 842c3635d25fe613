using System.Collections;
using System.Collections.Generic;


namespace ibex4.layout
{
	/// <summary>
	/// Orders solutions by their overall score, for sorting a generic list of solutions.
	/// </summary>
	internal class SolutionComparer : IComparer<Solution>
        {
        /// <summary>
        /// Sorts ascending by score_overall, so the highest score comes last. A null on either side
        /// compares as equal.
        /// </summary>
        public int Compare(Solution o1, Solution o2)
        {
            if ((object)o1 == (object)o2)
            {
                return 0;
            }
            int retval = 0;

            Solution s1 = o1;
            Solution s2 = o2;

            if (s1 == null || s2 == null)
            {
                return retval;
            }

            return s1.score_overall - s2.score_overall;
        }
    }
}
