/*
 * Scores candidate layout solutions, picks one and prunes the chosen tree. Coverage scores express
 * accepted height in thousandths of the region height, and the footnote helpers add a coverage
 * bonus weighted by 4.5 plus 200 per footnote, either onto a Solution or onto an Attempt.
 * chooseBest can rescore the list first, setting each solution from its own accepted height and
 * then from its best child, before it selects one. trim then reduces the chosen tree in place, so
 * that each level keeps only the children that were chosen.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.layout
{
    class SolutionEvaluator
    {
        public static int COVERAGE_BREAK_PENALTY_ALWAYS = 500;
        public static int COVERAGE_BREAK_PENALTY_PER_STRENGTH = 10;
        public static int FULLY_ACCEPTANCE_OF_EMPTY_ELEMENT_BONUS = 20;
         //footnote bonuses
        public static int PER_FOOTNOTE_BONUS_SCORE = 200;
        /// <summary>
        /// Applied after the integer coverage score is computed; for example, a coverage of 500
        /// becomes 2250.
        /// </summary>
        public static float COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS = 4.5f;

        /// <summary>
        /// Sums the absolute heights of the accepted blocks and scales them by the region height;
        /// for example, blocks of 30000 and 20000 in a region 100000 high give 500. An empty list
        /// or a zero region height gives 0, and every element must be an ObjectWithAttributes.
        /// </summary>
        public static int calculateCoverageScore(ExtendedList<object> fully_accepted_blocks_collection, int real_region_height)
        {
            int total_height_accepted = 0;

            if (!ExtendedList<object>.empty(fully_accepted_blocks_collection))
            {
                foreach (ObjectWithAttributes p in fully_accepted_blocks_collection)
                {
                    total_height_accepted += System.Math.Abs(p.allocation_block_progression_dimension);
                }
            }
            int score = 0;
            if (real_region_height != 0)
            {
                // The float division is truncated toward zero, and a block total above the region
                // height gives a score over 1000.
                score = (int)((float)total_height_accepted / (float)real_region_height * 1000);
            }
            return score;
        }

        /// <summary>
        /// Same scale from a height already summed; for example, 75000 of 100000 gives 750, and a
        /// zero region height gives 0.
        /// </summary>
        public static int calculateCoverageScore(int accumlated_blocks_height, int real_region_height)
        {
            int score = 0;
            if (real_region_height != 0)
            {
                score = (int)((float)accumlated_blocks_height / (float)real_region_height * 1000);
            }
            return score;
        }

        /// <summary>
        /// Counts the footnotes as the smallest of three numbers (for example 3 ids, nFootnotes 2
        /// and 5 unpositioned give 2) and, when at least one counts, adds the weighted coverage of
        /// the region height left after the footnotes plus 200 per footnote.
        /// </summary>
        public static void increaseScoreOfSolutionWithFootnotes(Solution sol, FORegion working_region, ExtendedList<int> footnotesIdsOnPage, int nFootnotes, FootnoteReferenceArea formattedFootnotesArea, int real_region_height)
        {
            sol.footnote_count = System.Math.Min(footnotesIdsOnPage.size(), System.Math.Min(nFootnotes, working_region.getCountOfUnpositionedFootnotes()));
            if (sol.footnote_count > 0)
            {
                int footnotes_bpd = working_region.getHeightOfFootnotes(footnotesIdsOnPage, nFootnotes, formattedFootnotesArea);
                // For example, a region 100000 high with 20000 of footnotes leaves 80000, which
                // gives coverage 800, then 3600 after the bias, plus 400 for two footnotes.
                int overall_score_without_footnotes = working_region.allocation_block_progression_dimension - footnotes_bpd;
                int score_without_footnotes = (int)((int)calculateCoverageScore(overall_score_without_footnotes, real_region_height) * COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS);
                sol.score_overall += score_without_footnotes;
                sol.score_overall += sol.footnote_count * PER_FOOTNOTE_BONUS_SCORE;

            }
        }

        /// <summary>
        /// Sets the fitted count and the footnote score of an attempt, scoring the footnotes' own
        /// height rather than the height that remains.
        /// </summary>
        public static void increaseFittedCountAndScoreOfSolutionWithFootnotes(Attempt attempt, FORegion region, ExtendedList<int> footnotesIdsOnPage, int nFootnotes, FootnoteReferenceArea formattedFootnotesArea, int real_region_height)
        {
            attempt.footnotes_which_fitted = System.Math.Min(footnotesIdsOnPage.size(), System.Math.Min(nFootnotes, region.getCountOfUnpositionedFootnotes()));
            if (attempt.footnotes_which_fitted > 0)
            {
                int footnotes_bpd = region.getHeightOfFootnotes(footnotesIdsOnPage, nFootnotes, formattedFootnotesArea);
                // For example, 20000 of footnotes in 100000 gives 200, then 900 after the bias,
                // plus 200 per fitted footnote.
                attempt.additional_score_for_foonotes = (int)(calculateCoverageScore(footnotes_bpd, real_region_height) * COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS);
                attempt.additional_score_for_foonotes += attempt.footnotes_which_fitted * PER_FOOTNOTE_BONUS_SCORE;
            }
            else
            {
                // Fallback when no listed footnote counts: footnotes whose anchors are already
                // rendered are counted instead and their coverage gets half weight, 450 in the
                // same example; when this count is also zero, the score is left unchanged.
                attempt.footnotes_which_fitted = System.Math.Min(nFootnotes, region.getCountOfUnpositionedFootnotesWithAnchorRendered());
                if (attempt.footnotes_which_fitted > 0)
                {
                    int footnotes_bpd = region.getHeightOfFootnotes(footnotesIdsOnPage, nFootnotes, formattedFootnotesArea);
                    attempt.additional_score_for_foonotes = (int)(calculateCoverageScore(footnotes_bpd, real_region_height) * COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS * .5f);
                    attempt.additional_score_for_foonotes += attempt.footnotes_which_fitted * PER_FOOTNOTE_BONUS_SCORE;
                }
            }
        }

        /// <summary>
        /// Returns null for an empty list. When updateScores is set, every solution first gets its
        /// own score, and only after that loop has finished is each replaced by its best child's
        /// score.
        /// </summary>
        public Solution chooseBest(RenderingContext rc, int real_region_b_p_d, FORegion working_region, ExtendedList<Solution> solutions, bool updateScores)
        {
            if (ExtendedList<Solution>.empty(solutions))
            {
                return null;
            }
            if (updateScores)
            {
                for (int i2 = 0; i2 < solutions.size(); i2++)
                {
                    Solution solution2 = solutions.getAt(i2);
                    solution2.setScoreFromFullyAcceptedBPD(rc, real_region_b_p_d, working_region, 0);
                }

                for (int i3 = 0; i3 < solutions.size(); i3++)
                {
                    Solution solution3 = solutions.getAt(i3);
                    solution3.setScoreToBestOfChildSolutions();
                }

            }
          
            Solution best3 = null;
            // This flag stays true, so every solution passes the keep test below, whatever its
            // keep strength.
            bool best_is_att_bottom_of_page = true;

            foreach (Solution solution4 in solutions)
            {
                // The first solution is the default; a whole-element solution always replaces the
                // current choice, and any other replaces it on an equal or higher score, so ties
                // go to the later entry.
                if ((solution4.keep_with_next_or_prev_strength == 0) || (best_is_att_bottom_of_page))
                {
                    if (best3 == null)
                    {
                        best3 = solution4;
                    }
                    else if (solution4.accept_entire_element)
                    {
                        best3 = solution4;
                    }
                    else
                    {
                        if (best3.score_overall <= solution4.score_overall)
                        {
                            best3 = solution4;
                        }
                    }
                }
            }

            // An accept-nothing choice at the top of a page is rejected when alternatives exist,
            // and the pick is rerun over the non-blank solutions with the same rules; if every
            // solution accepts nothing, null is returned.
            if (best3 != null && best3.accept_nothing && solutions.size() > 1)
            {
                if (best3.at_top_of_page == true)
                {
                    best3 = null;

                    foreach (Solution solution4 in solutions)
                    {
                        if (solution4.accept_nothing == true)
                        {

                        }
                        else if ((solution4.keep_with_next_or_prev_strength == 0) || (best_is_att_bottom_of_page))
                        {
                            if (best3 == null)
                            {
                                best3 = solution4;
                            }
                            else if (solution4.accept_entire_element)
                            {
                                best3 = solution4;
                            }
                            else
                            {
                                if (best3.score_overall <= solution4.score_overall)
                                {
                                    best3 = solution4;
                                }
                            }
                        }
                    }

                }
            }
            
            return best3;
        }

        /// <summary>
        /// The rescoring half of chooseBest, without choosing; all own scores are set before any
        /// solution takes its best child's score.
        /// </summary>
        public void calculateScores(RenderingContext rc, int real_region_b_p_d, FORegion working_region, ExtendedList<Solution> solutions)
        {
            if (ExtendedList<Solution>.empty(solutions))
            {
                return;
            }

            for (int i2 = 0; i2 < solutions.size(); i2++)
            {
                Solution solution2 = solutions.getAt(i2);
                solution2.setScoreFromFullyAcceptedBPD(rc, real_region_b_p_d, working_region, 0);
            }

            for (int i3 = 0; i3 < solutions.size(); i3++)
            {
                Solution solution3 = solutions.getAt(i3);
                solution3.setScoreToBestOfChildSolutions();
            }
        }

        /// <summary>
        /// Walks down from the chosen solution: it stops at a leaf and passes through single
        /// children. With horizontal children it keeps, for each block being split, only the
        /// highest-scoring subsolution, drops those with no block, trims each one it keeps, and
        /// stops. Otherwise it keeps only best_child and continues from it.
        /// </summary>
        public void trim(Solution best)
        {
            Solution smallestSF = best;
            while (smallestSF != null)
            {
                if (smallestSF.getSubSolutionCount() == 0)
                {
                    break;
                }
                if (smallestSF.getSubSolutionCount() == 1)
                {
                    smallestSF = (Solution)smallestSF.getSubSolutions().first();
                    continue;
                }
                if (smallestSF.getChildrenAreHorizontal())
                {
                    ExtendedMap<object, object> map = new ExtendedMap<object, object>();
                    for (int i1 = 0; i1 < smallestSF.getSubSolutions().size(); i1++)
                    {
                        Solution s = (Solution)smallestSF.getSubSolutions().getAt(i1);
                        ObjectWithAttributes block = s.getBlockBeingSplit();
                        if (block != null)
                        {
                            // The first subsolution for a block is kept unless a later one scores
                            // strictly higher; for example, scores 300 and 500 for block A and 200
                            // for block B keep A at 500 and B at 200.
                            if (!map.ContainsKey(block))
                            {
                                map.setObject(block, s);
                            }
                            else
                            {
                                Solution old_s = (Solution)map.getObject(block);
                                if (s.score_overall > old_s.score_overall)
                                {
                                    map.setObject(block, s);
                                }
                            }
                        }

                    }
                    // The children are replaced by the map's values, so subsolutions whose block
                    // is null are dropped here.
                    smallestSF.clear();
                    foreach (System.Collections.Generic.KeyValuePair<object, object> keyValuePair in map)
                    {
                        smallestSF.push_back((Solution)keyValuePair.Value);
                    }

                    foreach (Solution sub_sol in smallestSF.getSubSolutions())
                    {
                        trim(sub_sol);
                    }

                    break;
                }
                else
                {
                    smallestSF.clear();
                    smallestSF.push_back(smallestSF.best_child);
                    smallestSF = smallestSF.best_child;
                    continue;
                }
            }
        }
    }
}
