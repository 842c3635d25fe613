/*
 * Lays out body blocks in two columns while reserving room for footnotes, by trying each footnote
 * count and keeping the best-scoring try. format first calls formatToLongRegion, which formats all
 * blocks in one column into a long region and sets the shared fields _long_region,
 * _working_set_blocks and _footnote_count; the rest of format reads those fields, so that step
 * must come first. For each footnote count a scratch region is shrunk by the footnotes' height,
 * the working set is formatted there in two columns, and calculateSolutions gathers page-split
 * solutions for scoring. The winning height then drives the real two-column format, and the
 * footnote area is narrowed to the winning attempt's fitted footnotes.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.regions;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.formatters
{
    /// <summary>
    /// Fields are overwritten by each format call, so two calls running at once on one instance
    /// would share and corrupt them.
    /// </summary>
    internal class Formatter2ColFootnotesAnySpan
    {
        private SolutionEvaluator _solution_evaluator = new SolutionEvaluator();
        private ExtendedList<Solution> _solution_set = new ExtendedList<Solution>();
        /// <summary>
        /// Unpositioned footnotes left in the long region; format tries reserving room for 0
        /// through this many, inclusive.
        /// </summary>
        private int _footnote_count;
        /// <summary>
        /// Clones of the leading blocks that landed inside the long region; null until
        /// formatToLongRegion runs.
        /// </summary>
        private ExtendedList<BlockLevelNode> _working_set_blocks = null;
        private int _master_region_height;
        private FormatHelper _helper;
        private Formatter1ColNoFootnotes _subformatter_1col;
        private Formatter2ColNoFootnotes _subformatter_2col;
        // ==================================================================
        public Formatter2ColFootnotesAnySpan(int master_region_height)
        {
            // Both subformatters get the same master height, which is also handed to solution
            // choice and scoring.
            _master_region_height = master_region_height;
            _helper = new FormatHelper();
            _subformatter_1col = new Formatter1ColNoFootnotes(_master_region_height);
            _subformatter_2col = new Formatter2ColNoFootnotes(_master_region_height);
        }
        // ==================================================================
        private FORegion _long_region;
        /// <summary>
        /// Step A: builds a long region from region and stacks its main reference area, an all-span
        /// area and one normal-flow area on a new stack. All blocks are formatted into it in one
        /// column, the blocks that landed inside become the working set, and footnotes are laid out
        /// so the count of unpositioned ones can be read afterwards.
        /// </summary>
        private void formatToLongRegion(RenderingContext rc, AreaStack incoming_stack, FORegion region, ExtendedList<BlockLevelNode> blocks)
        {
            _long_region = _helper.buildLongRegion(rc, region);
            AreaStack stack = new AreaStack(incoming_stack, 2);
            stack
                .push(_long_region)
                .push(_long_region.getMainReferenceArea());
            SpanReferenceArea sra = _helper.createSRA_All(rc, stack);
            stack.push(sra);
            NormalFlowReferenceArea nra = _helper.createNRA(rc, stack, 0);
            stack.push(nra);
            ExtendedList<object> overflow = new ExtendedList<object>();
            bool break_before_allowed = true;
            bool break_after_allowed = true;
            int particle_from = 0;
            int particle_to = 0;
            // Breaks are allowed on both sides, the long region's own allocated height is the
            // limit, and overflow goes to a list that is not read again.
            _subformatter_1col.FormatScoreNocut(rc, _long_region, stack, blocks, _long_region.allocation_block_progression_dimension, new Spacing(true), overflow, false, break_before_allowed, break_after_allowed, particle_from, particle_to);
            _working_set_blocks = makeWorkingSet(stack, _long_region, blocks);
            ExtendedList<FOFootnoteBody> footnotes_to_format = new ExtendedList<FOFootnoteBody>();
            // Called with an empty list; the unpositioned count is then read back from the long
            // region.
            _helper.layoutFootnotesIfAny(rc, stack, footnotes_to_format, 0);
            _footnote_count = _long_region.getCountOfUnpositionedFootnotes();
            // all 'pending from previous page'
            ExtendedList<FOFootnoteBody> held_over = _long_region.getUnpositionedFootnoteBlocks();
            ExtendedList<int> footnote_ids_pending_from_previous_page = new ExtendedList<int>();
            if (held_over != null && !held_over.empty())
            {
                ExtendedList<FOFootnoteBody> subset = held_over.subset(new SelectorPendingFromPreviousPage());
                foreach (FOFootnoteBody fb in subset)
                {
                    footnote_ids_pending_from_previous_page.push_back(fb.containingFootnote.getFootnoteNumber());
                }
            }
        }
        // ==================================================================
        // make a list of those blocks which were rendered (kept WITHIN the region)
        // ==================================================================
        private ExtendedList<BlockLevelNode> makeWorkingSet(AreaStack stack, FORegion long_region, ExtendedList<BlockLevelNode> blocks)
        {
            // Returns clones of the leading blocks whose offset from the region top is below the
            // long region's allocated height, each reparented to the first normal-flow area of the
            // first span area. The loop stops at the first block at or past that height, so a
            // later block sitting higher is not kept. Example: limit 500 and offsets 0, 200, 520,
            // 300 yield clones of the first two only.
            ExtendedList<BlockLevelNode> result = new ExtendedList<BlockLevelNode>();
            if (ExtendedList<BlockLevelNode>.empty(blocks))
                return result;
            NormalFlowReferenceArea nfra = long_region
                .getMainReferenceArea()
                .getSRA_first()
                .getNFRA_first();
            ExtendedList<BlockLevelNode> to_keep = blocks;
            foreach (BlockLevelNode block in to_keep)
            {
                if (block.getCumulativeOffsetFromRegionV(null) < long_region.allocation_block_progression_dimension)
                {
                    BlockLevelNode before = (BlockLevelNode)block.Clone();
                    before.setParent(nfra);
                    result.push_back(before);
                }
                else
                {
                    break;
                }
            }
            return result;
        }
        // ==================================================================
        private void calculateSolutions(RenderingContext rc, AreaStack stack, int attempt_available_b_p_d, ExtendedList<Solution> attempt_solutions, int current_column_number)
        {
            // Pushes every span area of the stack's sub-region and every normal-flow area inside
            // it, letting Step2_GenerateSolutions append to attempt_solutions; the pops leave the
            // stack as it was. Break-before is true only for the first normal-flow area overall,
            // break-after for the first one in each span area. Example: span areas holding 2 and 1
            // areas give before flags true, false, false and after flags true, false, true.
            FORegion region = stack.getRegion();
            SubRegion container_subregion = stack.getSubRegion();
            bool ss_break_before_for_only_first_nra = true;
            foreach (SpanReferenceArea sra in container_subregion)
            {
                bool ss_break_after_for_only_first_nra = true;
                stack.push(sra);
                foreach (NormalFlowReferenceArea nra in sra)
                {
                    stack.push(nra);
                    _helper.Step2_GenerateSolutions(rc, stack, attempt_available_b_p_d, attempt_solutions, ss_break_before_for_only_first_nra,
                        ss_break_after_for_only_first_nra, current_column_number, false);
                    stack.pop();
                    ss_break_before_for_only_first_nra = false;
                    ss_break_after_for_only_first_nra = false;
                }
                stack.pop();
            }
        }
        // ==================================================================
        // ==================================================================
        // ==================================================================

        // ==================================================================
        public FormattingResult format(RenderingContext rc, FORegion region, AreaStack incoming_stack, ExtendedList<BlockLevelNode> blocks, int available_b_p_d, Spacing spacing, ExtendedList<object> overflow,
            // footnotes
            ExtendedList<FOFootnoteBody> pending_footnotes_go_here)
        {
            // STEP A ... IF ANY
            formatToLongRegion(rc, incoming_stack, region, blocks);
            //-------------------------------------------------------------------------
            // STEP B
            //-------------------------------------------------------------------------
            // for each footnote split: form solutions
            //-------------------------------------------------------------------------
            Spacing solution_spacing = (Spacing)spacing.Clone();
            ExtendedList<Attempt> attempts = new ExtendedList<Attempt>();
            ExtendedList<FOFootnoteBody> held_over = _long_region.getUnpositionedFootnoteBlocks();
            // Held-over footnotes whose anchors are already rendered; their ids are added to every
            // attempt's id list ahead of the ids found in the trial region.
            ExtendedList<int> available_ids = new ExtendedList<int>();
            if (held_over != null && !held_over.empty())
            {
                ExtendedList<FOFootnoteBody> subset = held_over.subset(new SelectorPendingFromPreviousPageAndAnchorHasBeenRendered());
                foreach (FOFootnoteBody fb in subset)
                {
                    available_ids.push_back(fb.containingFootnote.getFootnoteNumber());
                }
            }
            // With 3 unpositioned footnotes this runs four trials, reserving room for 0, 1, 2 and
            // 3 footnotes.
            for (int fi = 0; fi <= _footnote_count; fi++)
            {
                int height_of_footnotes = _long_region.getHeightOfFootnotes(fi);
                // Example: a region height of 700000 and a footnote height of 120000 for this fi
                // leave 580000 for the columns.
                int available_minus_footnotes = region.allocation_block_progression_dimension - height_of_footnotes;
                // create a copy of the WORKING SET using the ORIGINAL BLOCKS, 
                // not a copy of the contents of the long region, which are placed
                ExtendedList<BlockLevelNode> copy_of_working_blocks = makeWorkingSet(incoming_stack, _long_region, _working_set_blocks);
                // The scratch region copies the real region's column count, parent, fields and
                // colors, so trial layout leaves region itself alone; its main reference area gets
                // the reduced height.
                FORegion tmp = new FORegionBody(rc, "working-set", eRegionType.body, region.getColumnCount());
                tmp
                    .setParent(region.getParent())
                    .setAreaFieldsAndColorsFrom(region, false, true);
                MainReferenceArea tmp_mra = tmp.getMainReferenceArea();
                tmp_mra
                    .setAreaFieldsAndColorsFrom(region.getMainReferenceArea(), false, true);
                tmp_mra.allocation_block_progression_dimension = available_minus_footnotes;
                AreaStack stack = new AreaStack(tmp);
                ExtendedList<object> overflow2 = new ExtendedList<object>();
                _subformatter_2col.format(rc, tmp, stack, copy_of_working_blocks,
                    available_minus_footnotes, new Spacing(true), overflow2);
                ExtendedList<Solution> attempt_solutions = new ExtendedList<Solution>();
                stack.push(tmp.getMainReferenceArea());
                int current_column_number = 0;
                calculateSolutions(rc, stack, available_minus_footnotes, attempt_solutions, current_column_number);
                stack.pop();
                Solution solution = _solution_evaluator.chooseBest(rc, _master_region_height, tmp, attempt_solutions, true);
                //---
                ExtendedList<int> ids_in_tmp = new ExtendedList<int>();
                // A trial with no chosen solution adds no attempt, so attempts can hold fewer
                // entries than trials, or none.
                if (solution != null)
                {
                    Attempt attempt = new Attempt();
                    attempt.pageSplitSolution = solution;
                    attempt.footnotes_attempted = fi;
                    attempt.available_b_p_d = available_minus_footnotes;
                    // Gets the list of FOFootnote-ids in the
                    // contents-to-be-put-on-this page
                    // from what we formatted to the tmp region.
                    ids_in_tmp.add_range(available_ids);
                    IVisitor visitor2 = new GetFootnoteIdsInsideMainReferenceArea(rc, tmp_mra, ids_in_tmp);
                    tmp_mra.accept(visitor2);
                    solution.footnotes_attempted = fi;
                    SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(attempt, tmp, ids_in_tmp, fi, _long_region.getFootnoteReferenceArea(), _master_region_height);
                    attempts.push_back(attempt);
                }
            }
            // With no attempt the real region is formatted at full height; otherwise its main
            // reference area is first shrunk to the winning attempt's height so the columns leave
            // room below.
            Attempt best_attempt = _helper.getBestAttempt(attempts);
            FormattingResult result = null;
            if (best_attempt == null)
            {
                result = _subformatter_2col.format(rc, region, incoming_stack, blocks, region.allocation_block_progression_dimension, solution_spacing, overflow);
            }
            else
            {
                region.getMainReferenceArea().allocation_block_progression_dimension = best_attempt.available_b_p_d;
                result = _subformatter_2col.format(rc, region, incoming_stack, blocks, best_attempt.available_b_p_d, solution_spacing, overflow);
            }
            //-------------------------------------------------------------------------
            // STEP D
            //-------------------------------------------------------------------------
            // ensure placed footnote-anchors all have corresponding footnotes placed
            ExtendedList<int> ids_in_final_list = FootnoteAssist.getListOfFoonoteIdsWithAnchorsPlacedInRegion(region);
            // Pending footnotes are laid out through the caller's stack into
            // pending_footnotes_go_here; retainOnlyFootnotesInSolution runs only when an attempt
            // won, using its fitted footnotes and the ids whose anchors landed in the region.
            _helper.layoutFootnotesIfAny(rc, incoming_stack, pending_footnotes_go_here, 0);
            FootnoteReferenceArea fnra = region.getFootnoteReferenceArea();
            if (best_attempt != null)
            {
                fnra.retainOnlyFootnotesInSolution(rc, region, best_attempt.footnotes_which_fitted, ids_in_final_list, pending_footnotes_go_here);
            }
            return result;
        }
    }
}
