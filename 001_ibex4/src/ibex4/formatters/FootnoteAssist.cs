using System.Linq;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.visitors;

namespace ibex4.formatters
{
    class FootnoteAssist
    {
        /// <summary>
        /// Collects the footnote numbers of anchors found in the region's main reference area.
        /// </summary>
        internal static ExtendedList<int> getListOfFoonoteIdsWithAnchorsPlacedInRegion(FORegion real_region)
        {
            ExtendedList<int> anchors_in_region = new ExtendedList<int>();
            IVisitor visitor = new GetFootnoteAnchorsNumbersInRegionVisitor(anchors_in_region);
            real_region.getMainReferenceArea().accept(visitor);
            return anchors_in_region;
        }

        /// <summary>
        /// A null solution yields an empty list rather than an exception.
        /// </summary>
        internal static ExtendedList<int> getListOfFoonoteIdsWithAnchorsPlacedInSolution(Solution solution)
        {
            ExtendedList<int> anchors_in_region = new ExtendedList<int>();
            IVisitor visitor = new GetFootnoteAnchorsNumbersInRegionVisitor(anchors_in_region);
            if (solution != null) solution.accept(visitor);
            return anchors_in_region;
        }

        /// <summary>
        /// Unlike the two methods above, solution must be non-null. The visitor decides which
        /// anchors count as orphaned, using mra and keep information.
        /// </summary>
        internal static ExtendedList<FootnoteAnchor> getOrphanedAnchors(RenderingContext rc, MainReferenceArea mra, Solution solution)
        {
            ExtendedList<FootnoteAnchor> anchors = new ExtendedList<FootnoteAnchor>();
            IVisitor visitor = new GetFootnoteAnchorsInsideMainReferenceAreaWithKeepInfo(rc, mra, anchors);

            solution.accept(visitor);
            return anchors;
        }

        /// <summary>
        /// This function sets up solutions to be tried at the point just before footnote anchors (in mra),
        /// if this has not been done yet earlier in the process.
        ///
        /// This was part of the page geo algorithm, but because it was fast to check for footnote anchors and
        /// we now need this information in the first guessed solution:
        /// 
        /// 1. The point is that we don't want two solutions with identical prospects: in this case we'd check the first and
        /// then the second - if the second didn't fit, it's the same as the first so would have been deleted from the repo
        /// and not been kept, so the global best would only be selected from the first.
        /// 
        /// 2. Also, this makes best-case-live work without futher special measures.
        /// </summary>
        internal static ExtendedList<Solution> GenerateSolutionsAtAnchorPoints(RenderingContext rc, MainReferenceArea mra,
            ExtendedList<Solution> solution_set,
            FormatHelper m_helper, bool at_top_of_page, bool at_top_of_column, int current_column_number,
            AreaStack stack)
        {
            // Solutions from every previous solution and every anchor are concatenated; duplicates
            // are not removed here.
            ExtendedList<Solution> new_solutions = new ExtendedList<Solution>();
            foreach (Solution prev_sol in solution_set)
            {
                ExtendedList<FootnoteAnchor> anchors = getOrphanedAnchors(rc, mra, prev_sol);
                foreach (FootnoteAnchor anchor in anchors)
                {
                    int position = anchor.getCumulativeOffsetFromNFRA_V(null);

                    // CreateSolutions clears the list it is given, so each anchor needs a fresh
                    // list. The break is tried 1400 before the anchor, e.g. an anchor at 50000
                    // gives a break at 48600.
                    ExtendedList<Solution> broad_sol_set = new ExtendedList<Solution>();
                    // break a little before the anchor so that footnote anchors at the start of a block with spaceBefore set still
                    // allows that space to be squeezed on to the end of a page if needs be
                    m_helper.CreateSolutions(rc, stack, position - 1400, broad_sol_set,
                        at_top_of_page, at_top_of_column, current_column_number,
                        false);

                    // add to all_solutions (solutions to this break)
                    if (!broad_sol_set.empty())
                    {
                        new_solutions.add_range(broad_sol_set);
                    }
                }
            }
            return new_solutions;
        }
    }
}
