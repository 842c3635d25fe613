/*
 * Models one candidate way of breaking a block across a region: which child blocks are taken
 * whole, whether the entire element is accepted, the break that ends it, and a tree of
 * sub-solutions for children that are themselves split. Scoring runs in two passes.
 * setScoreFromFullyAcceptedBPD pushes a cumulative coverage score down the tree, then
 * setScoreToBestOfChildSolutions pulls the best score back up and records best_child, so the first
 * pass must come first. Visitors reach the accepted content through accept.
 */
namespace ibex4.layout
{
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.formatters;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.regions;
    using ibex4.renderer;
    using System;
    using System.Collections.Generic;

    internal abstract class Solution : IVisitable
    {
        public string comment;
        public static int __id;
        /// <summary>
        /// Each instance takes the next value of the shared static counter, so ids follow creation
        /// order across all Solution subclasses.
        /// </summary>
        public int id = __id++;
        public ibex4.formattingobjects.ExtendedList<object> fully_accepted_blocks_collection = new ibex4.formattingobjects.ExtendedList<object>();
        public ibex4.constants.BreakType terminating_break_type = ibex4.constants.BreakType.None;
        public int scoreFromFullyAcceptedAreasIncludingParent = 0;
        public int score_overall = 0;
        private int _cumulative_b_p_d;
        private bool _block_is_absolutely_positioned;
        public int reduction_in_score_for_orphan_anchors = 0;
        public int footnote_count = 0;
        public int footnotes_attempted = 0;
        public bool accept_entire_element = false;
        public bool accept_nothing = false;
        public bool at_top_of_page = false;
        /// <summary>
        /// Stays null until the first addChild, so every reader treats null and an empty list
        /// alike, as the accessors below do.
        /// </summary>
        protected ExtendedList<object> m_subSolutions = null;
        public Solution best_child = null;
        public int keep_with_next_or_prev_strength = 0;
        public int keep_with_next_blocks_count = 0;
        public int unsatisfied_rowspan_requirement = 0;
        protected ObjectWithAttributes _block_being_split;

        public Solution(ObjectWithAttributes splitee)
        {
            this._block_being_split = splitee;
        }

        public void accept(IVisitor visitor)
        {
            // When the whole element is accepted, the split block itself is visited in one piece
            // and the per-block lists are ignored; otherwise accepted blocks, the header and
            // footer hook and sub-solutions are visited in that order.
            if (this.accept_entire_element)
            {
                if (this._block_being_split != null)
                {
                    if (this._block_being_split is IVisitable)
                    {
                        ((IVisitable)this._block_being_split).accept(visitor);
                    }
                }
            }
            else
            {
                if (!ibex4.formattingobjects.ExtendedList<object>.empty(this.fully_accepted_blocks_collection))
                {
                    this.fully_accepted_blocks_collection.accept(visitor);
                }
                this.visitHeaderAndFooter(visitor);
                if (!ibex4.formattingobjects.ExtendedList<object>.empty(this.m_subSolutions))
                {
                    this.m_subSolutions.accept(visitor);
                }
            }
        }

        public virtual void addChild(Solution child)
        {
            if (this.m_subSolutions == null)
            {
                this.m_subSolutions = new ibex4.formattingobjects.ExtendedList<object>();
            }
            this.m_subSolutions.push_back(child);
        }

        public void addFullyAcceptedBlock(ObjectWithAttributes block)
        {
            this.fully_accepted_blocks_collection.push_back(block);
        }

        /// <summary>
        /// Copies the adapter's first number children into the accepted list in order; zero, or an
        /// adapter with no children, adds nothing.
        /// </summary>
        public void addFullyAcceptedBlocks(SolutionHelperAdaptor adapter, int number)
        {
            if ((number == 0) || (adapter.getChildElementsSize() < 1))
            {
            }
            else
            {
                for (int i = 0; i < number; i++)
                {
                    this.addFullyAcceptedBlock(adapter.getChildElementAt(i));
                }
            }
        }

        public void addFullyAcceptedBlocks(ibex4.formattingobjects.ExtendedList<object> blocks, int number)
        {
            if ((number == 0) || ibex4.formattingobjects.ExtendedList<object>.empty(blocks))
            {
            }
            else
            {
                for (int i = 0; i < number; i++)
                {
                    this.addFullyAcceptedBlock((ObjectWithAttributes) blocks.getAt(i));
                }
            }
        }

        private int calculateScoreFromFullyAcceptedBPD(RenderingContext rc, int real_region_height, FORegion working_region)
        {
            int num = 0;
            // A normal-flow reference area accepted whole is scored on its own block rather than
            // on the accepted-block list.
            if ((this is NormalFlowReferenceAreaSplittingSolution) && this.accept_entire_element)
            {
                ibex4.formattingobjects.ExtendedList<object> blocks = new ibex4.formattingobjects.ExtendedList<object>();
                blocks.push_back(this.getBlockBeingSplit());
                num = SolutionEvaluator.calculateCoverageScore(blocks, working_region.allocation_block_progression_dimension);
            }
            else
            {
                num = SolutionEvaluator.calculateCoverageScore(this.fully_accepted_blocks_collection, working_region.allocation_block_progression_dimension);
            }
            // A fully accepted element whose coverage score is zero gets SolutionEvaluator's fixed
            // bonus added instead.
            if (this.accept_entire_element && (num == 0))
            {
                num += SolutionEvaluator.FULLY_ACCEPTANCE_OF_EMPTY_ELEMENT_BONUS;
            }
            // Each accepted block adds one point, e.g. three accepted blocks with coverage score
            // 500 and keep strength 2 give 500 + 3 - 2 × COVERAGE_BREAK_PENALTY_PER_STRENGTH.
            num += this.fully_accepted_blocks_collection.size();
            // A keep strength of exactly 999999 takes the fixed COVERAGE_BREAK_PENALTY_ALWAYS
            // instead; any other non-zero strength is scaled by the per-strength penalty.
            if (this.keep_with_next_or_prev_strength == 999999)
            {
                num -= SolutionEvaluator.COVERAGE_BREAK_PENALTY_ALWAYS;
            }
            else if (this.keep_with_next_or_prev_strength != 0)
            {
                num -= this.keep_with_next_or_prev_strength * SolutionEvaluator.COVERAGE_BREAK_PENALTY_PER_STRENGTH;
            }
            if (this.keep_with_next_blocks_count > 0)
            {
                num -= this.keep_with_next_blocks_count * SolutionEvaluator.COVERAGE_BREAK_PENALTY_PER_STRENGTH;
            }
            // Each unsatisfied rowspan unit costs the penalty configured in the rendering
            // settings.
            if (this.unsatisfied_rowspan_requirement > 0)
            {
                num -= this.unsatisfied_rowspan_requirement * rc.Settings.CoverageBreakPenaltyPerRowspan;
            }
            return num;
        }

        public virtual void consolidate(Solution parent_solution, FormattingResult result_of_layout)
        {
        }

        public void clear()
        {
            if (this.m_subSolutions != null)
            {
                this.m_subSolutions.clear();
            }
        }

        public void clearSubSolutions()
        {
            if (this.m_subSolutions != null)
            {
                this.m_subSolutions.clear();
            }
        }

        public int getCumulativeBPD()
        {
            return this._cumulative_b_p_d;
        }

        public bool getChildrenAreHorizontal()
        {
            if (this._block_being_split != null)
            {
                return this._block_being_split.getHasMoreThanOneBlockHorizontally();
            }
            if (this is RegionSplittingSolution)
            {
                return false;
            }
            return false;
        }

        public bool getChildrenAreVertical()
        {
            return !this.getChildrenAreHorizontal();
        }

        public ExtendedList<object> getSubSolutions()
        {
            return this.m_subSolutions;
        }

        public int getSubSolutionCount()
        {
            if (this.m_subSolutions == null)
            {
                return 0;
            }
            return this.m_subSolutions.size();
        }

        /// <summary>
        /// Matches by reference on the block being split and returns the first matching
        /// sub-solution, or null when there are none.
        /// </summary>
        public Solution getSubsolutionFor(BlockLevelNode node)
        {
            if (this.m_subSolutions == null)
            {
                return null;
            }
            foreach (Solution solution in this.m_subSolutions)
            {
                if (ReferenceEquals(solution.getBlockBeingSplit(), node))
                {
                    return solution;
                }
            }
            return null;
        }

        public ObjectWithAttributes getBlockBeingSplit()
        {
            return this._block_being_split;
        }

        /// <summary>
        /// Follows the last sub-solution at each level down to a leaf and returns that leaf's
        /// terminating break type.
        /// </summary>
        public ibex4.constants.BreakType getLowestBreakType()
        {
            if (ibex4.formattingobjects.ExtendedList<object>.empty(this.m_subSolutions))
            {
                return this.terminating_break_type;
            }
            Solution solution = (Solution)this.m_subSolutions.last();
            return solution.getLowestBreakType();
        }

        public void push_back(Solution s)
        {
            this.addChild(s);
        }

        public void setCumulativeBPD(int value, bool block_is_absolutely_positioned)
        {
            this._cumulative_b_p_d = value;
            this._block_is_absolutely_positioned = block_is_absolutely_positioned;
        }

        /// <summary>
        /// Each node's score is its parent's accumulated score plus its own, e.g. parent 40 and own
        /// 15 give 55, which its children then build on.
        /// </summary>
        public void setScoreFromFullyAcceptedBPD(RenderingContext rc, int real_region_b_p_d, FORegion working_region, int parentFullyAcceptedScore)
        {
            int num = this.calculateScoreFromFullyAcceptedBPD(rc, real_region_b_p_d, working_region);
            this.scoreFromFullyAcceptedAreasIncludingParent = parentFullyAcceptedScore + num;
            if (!ibex4.formattingobjects.ExtendedList<object>.empty(this.m_subSolutions))
            {
                foreach (Solution solution in this.m_subSolutions)
                {
                    solution.setScoreFromFullyAcceptedBPD(rc, real_region_b_p_d, working_region, this.scoreFromFullyAcceptedAreasIncludingParent);
                }
            }
        }

        /// <summary>
        /// Bottom-up: a leaf's overall score is its accumulated fully-accepted score, and an inner
        /// node recurses first so every child's score_overall is final before comparison.
        /// </summary>
        public void setScoreToBestOfChildSolutions()
        {
            ExtendedList<object> subSolutions = this.getSubSolutions();
            if (ibex4.formattingobjects.ExtendedList<object>.empty(subSolutions))
            {
                this.score_overall = this.scoreFromFullyAcceptedAreasIncludingParent;
            }
            else
            {
                ibex4.formattingobjects.ExtendedList<Solution> list2;
                ibex4.collections.ExtendedMap<object, object> map;
                foreach (Solution solution in subSolutions)
                {
                    solution.setScoreToBestOfChildSolutions();
                }
                // Picks the highest-scoring child; on a tie the earlier child stays best.
                foreach (Solution solution2 in subSolutions)
                {
                    if (this.best_child == null)
                    {
                        this.best_child = solution2;
                        this.score_overall = solution2.score_overall;
                        continue;
                    }
                    if (solution2.score_overall > this.score_overall)
                    {
                        this.best_child = solution2;
                        this.score_overall = solution2.score_overall;
                    }
                }
                // For vertically stacked children the score is simply that of the best child.
                if (this.getChildrenAreVertical())
                {
                    if (this.best_child != null)
                    {
                        this.score_overall = this.best_child.score_overall;
                    }
                    return;
                }
                // Side-by-side children are grouped by the block they split, skipping whole
                // acceptances of zero-height blocks, so each block contributes one representative.
                map = new ibex4.collections.ExtendedMap<object, object>();
                foreach (Solution solution3 in subSolutions)
                {
                    ObjectWithAttributes blockBeingSplit = solution3.getBlockBeingSplit();
                    if ((blockBeingSplit.allocation_block_progression_dimension == 0) && solution3.accept_entire_element)
                    {
                        continue;
                    }
                    if (map.ContainsKey(blockBeingSplit))
                    {
                        list2 = (ibex4.formattingobjects.ExtendedList<Solution>)map.getObject(blockBeingSplit);
                    }
                    else
                    {
                        list2 = new ibex4.formattingobjects.ExtendedList<Solution>();
                        map.setObject(blockBeingSplit, list2);
                    }
                    list2.push_back(solution3);
                }
                if (map != null)
                {
                    ibex4.formattingobjects.ExtendedList<Solution> list3 = new ibex4.formattingobjects.ExtendedList<Solution>();
                    foreach (KeyValuePair<object, object> pair in map)
                    {
                        ibex4.formattingobjects.ExtendedList<Solution> list4 = (ibex4.formattingobjects.ExtendedList<Solution>) pair.Value;
                        // Within a group, the last solution after sorting with SolutionComparer
                        // becomes that block's representative.
                        list4.Sort(new SolutionComparer());
                        Solution item = list4.last();
                        list3.push_back(item);
                    }
                    // After the representatives are sorted, the first one sets this node's score,
                    // so the score comes from a single representative rather than a sum.
                    list3.Sort(new SolutionComparer());
                    bool flag = false;
                    // A list-item label and body pair is the exception: the body's representative
                    // sets the score.
                    if ((list3.size() == 2) && ((list3[0] is ListItemLabelSplittingSolution) && (list3[1] is ListItemBodySplittingSolution)))
                    {
                        flag = true;
                    }
                    if (flag)
                    {
                        Solution solution5 = list3[1];
                        this.score_overall = solution5.score_overall;
                    }
                    else if (!list3.empty())
                    {
                        Solution solution6 = list3.first();
                        this.score_overall = solution6.score_overall;
                    }
                }
            }
        }

        /// <summary>
        /// Hook for subclasses to visit header and footer content between the accepted blocks and
        /// the sub-solutions; the base does nothing.
        /// </summary>
        protected virtual void visitHeaderAndFooter(IVisitor visitor)
        {
        }
    }
}
