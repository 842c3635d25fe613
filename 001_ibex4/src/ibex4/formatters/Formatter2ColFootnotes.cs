/*
 * Lays out a two-column region with footnotes by trial. The blocks are first laid out in one
 * column into a long region built from the incoming one, and those that land within its height
 * become a working set. For each footnote count from zero up to the number of unpositioned
 * footnotes, the body height is reduced by that many footnotes' height. A fresh copy of the region
 * is then laid out in two columns with newly cloned working blocks, and its best break solution is
 * scored into an Attempt. The best attempt sets the body height for the real two-column layout,
 * and the footnote area is trimmed to the winner's fitted count. format relies on
 * formatToLongRegion running first, because the trials read _working_set_blocks, which it fills.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.formatters
{
    // This formatter fulfils the formatting for 2 columns and footnotes on a region that spans all columns
    // The region is the full master width but has been laid out with 2 columns, provided by subformatter_2col
    // Pagination around footnotes is handled by making one trial layout per possible footnote count,
    // and choosing the attempt that produces the best columnar layout.


    internal class Formatter2ColFootnotes
    {
        /// <summary>
        /// Height given to both sub-formatters and to solution scoring; it is fixed for the life of
        /// this formatter.
        /// </summary>
        int _master_region_height;
        FormatHelper _helper;
        Formatter1ColNoFootnotes _subformatter_1col;
        Formatter2ColNoFootnotes _subformatter_2col;
        SolutionEvaluator _solution_evaluator = new SolutionEvaluator();
        ExtendedList<Solution> _solution_set = new ExtendedList<Solution>();

        /// <summary>
        /// Blocks from the long layout that fall within its height; null until formatToLongRegion
        /// sets it, then re-cloned for every trial in format.
        /// </summary>
        ExtendedList<BlockLevelNode> _working_set_blocks = null;

        /// <summary>
        /// Both sub-formatters get the same master height: the one-column one does the long pass,
        /// and the two-column one does the trials and the final layout.
        /// </summary>
        public Formatter2ColFootnotes(int master_region_height)
        {
            _master_region_height = master_region_height;
            _helper = new FormatHelper();
            _subformatter_1col = new Formatter1ColNoFootnotes(_master_region_height);
            _subformatter_2col = new Formatter2ColNoFootnotes(_master_region_height);
        }


        FORegion formatToLongRegion
        (
            RenderingContext rc,
            AreaStack incoming_stack,
            FORegion region,
            ExtendedList<BlockLevelNode> blocks
        )
        {
            // The long region takes all blocks in a single column, so their offsets can be
            // compared with its height in makeWorkingSet.
            FORegion long_region = _helper.buildLongRegion(rc, region);

            // Pushes region, main reference area, an all-columns span area and its first
            // normal-flow area (index 0), so the one-column pass below formats with that nesting
            // on the stack.
            AreaStack stack = new AreaStack(incoming_stack, 2);
            stack.push(long_region).push(long_region.getMainReferenceArea());
            SpanReferenceArea span_reference_area_all = _helper.createSRA_All(rc, stack);
            stack.push(span_reference_area_all);
            NormalFlowReferenceArea nfra_1 = _helper.createNRA(rc, stack, 0);
            stack.push(nfra_1);


            ExtendedList<object> overflow = new ExtendedList<object>();
            bool call_void_number_anchors_in_subtree_has_content_of_available_footnotes = true;
            bool is_first_nfra = true;

            int left_margin =  0;
            int right_margin = 0;

            // The footnotes of the incoming region are added to those of the long region.
            ExtendedList<FOFootnoteBody> unpositioned_footnotes = long_region.getUnpositionedFootnoteBlocks();
            // Appending to the list returned by the long region adds the incoming region's waiting
            // footnotes to its own; format later reads this list to size its trials.
            unpositioned_footnotes.add_range(region.getUnpositionedFootnoteBlocks());
            _subformatter_1col.FormatScoreNocut
            (
                rc,
                long_region,
                stack,
                blocks,
                long_region.allocation_block_progression_dimension,  // full height of the long region
                new Spacing(true),
                overflow,
                false,
                call_void_number_anchors_in_subtree_has_content_of_available_footnotes,
                is_first_nfra,
                left_margin,
                right_margin
            );

            // The result becomes the source that each trial in format clones again.
            _working_set_blocks = makeWorkingSet(stack, long_region, blocks);

            ExtendedList<FOFootnoteBody> footnote_bodies = new ExtendedList<FOFootnoteBody>();

            _helper.layoutFootnotesIfAny
            (
                rc,
                stack,
                footnote_bodies,
                0      // region_b_p_d
            );            

            ExtendedList<FOFootnoteBody> footnotes = long_region.getUnpositionedFootnoteBlocks();
            ExtendedList<int> footnote_ids = new ExtendedList<int>();
            if (footnotes != null && !footnotes.empty())
            {
                ExtendedList<FOFootnoteBody> pending_footnotes = footnotes.subset(new SelectorPendingFromPreviousPage());
                foreach (FOFootnoteBody footnote_body in pending_footnotes)
                {
                    footnote_ids.push_back(footnote_body.containingFootnote.getFootnoteNumber());
                }
            }

            return long_region;
        }

        /// <summary>
        /// Clones blocks in order while their cumulative vertical offset from the region is below
        /// the long region's height, and reparents each clone to the first normal-flow area of the
        /// long region's first span. The first block at or past that height ends the scan, so later
        /// blocks are dropped. Example: with height 500000 and offsets 0, 200000, 520000, 300000,
        /// only the first two are kept. Empty input yields an empty list.
        /// </summary>
        ExtendedList<BlockLevelNode> makeWorkingSet
        (
            AreaStack stack,
            FORegion long_region,
            ExtendedList<BlockLevelNode> blocks
        )
        {
            ExtendedList<BlockLevelNode> working_set_blocks = new ExtendedList<BlockLevelNode>();
            if (ExtendedList<BlockLevelNode>.empty(blocks))
            {
                return working_set_blocks;
            }

            NormalFlowReferenceArea nfra_first = long_region.getMainReferenceArea().getSRA_first().getNFRA_first();

            ExtendedList<BlockLevelNode> src_blocks = blocks;
            foreach (BlockLevelNode block in src_blocks)
            {
                if (block.getCumulativeOffsetFromRegionV(null) < long_region.allocation_block_progression_dimension)
                {
                    // Each call clones afresh, so every trial in format works on its own block
                    // objects rather than on shared ones.
                    BlockLevelNode copy = (BlockLevelNode)(block.Clone());
                    copy.setParent(nfra_first);
                    working_set_blocks.push_back(copy);
                }
                else
                {
                    break;
                }
            }
            return working_set_blocks;
        }

        /// <summary>
        /// Walks every span area of the sub-region on the stack and every normal-flow area inside
        /// each, pushing each one so Step2_GenerateSolutions sees it on top, and collects solutions
        /// into attempt_solutions. Pushes and pops balance, so the stack is left as it came.
        /// </summary>
        void calculateSolutions
        (
            RenderingContext rc,
            AreaStack stack,
            int attempt_available_b_p_d,
            ExtendedList<Solution> attempt_solutions,
            int current_column_number
        )
        {
            FORegion region = (FORegion)(stack.getRegion());
            SubRegion region_subtree = (SubRegion)(stack.getSubRegion());
            bool is_first_span_reference_area = true;
            foreach (SpanReferenceArea span_reference_area in region_subtree)
            {
                bool is_first_nfra = true;
                stack.push(span_reference_area);
                foreach (NormalFlowReferenceArea nfra in span_reference_area)
                {
                    stack.push(nfra);
                    _helper.Step2_GenerateSolutions
                        (
                        rc,
                        stack,
                        attempt_available_b_p_d,
                        attempt_solutions,
                        is_first_span_reference_area,
                        is_first_nfra,
                        current_column_number,
                        false // force_only_complete_page_solutions
                        );
                    stack.pop();
                    // Cleared after the first normal-flow area, so only the first column of the
                    // first span is flagged; is_first_nfra restarts for each span instead.
                    is_first_span_reference_area = false;
                    is_first_nfra = false;
                }
                stack.pop();
            } // each span
        } // calculateSolutions

        public FormattingResult format
        (
            RenderingContext rc,
            FORegion region, // the actual region under consideration
            AreaStack incoming_stack,
            ExtendedList<BlockLevelNode> blocks,
            int available_b_p_d,
            Spacing spacing,
            ExtendedList<object> overflow,
            ExtendedList<FOFootnoteBody> pending_footnotes_go_here
        )
        {
            FORegion long_region = formatToLongRegion(rc, incoming_stack, region, blocks);
            // formatFinal receives this copy rather than the caller's object.
            Spacing spacing_local_copy = (Spacing)(spacing.Clone());

            // establish a trial page height for 2 col layouts
            ExtendedList<Attempt> solution_containers = new ExtendedList<Attempt>();

            ExtendedList<FOFootnoteBody> footnotes = long_region.getUnpositionedFootnoteBlocks();
            ExtendedList<int> footnote_ids = new ExtendedList<int>();
            if (footnotes != null && !footnotes.empty()) 
            {
                // Lists only footnotes pending from a previous page whose anchor has been
                // rendered; every fitted-footnote list in the loop starts from these ids.
                ExtendedList<FOFootnoteBody> pending_footnotes = footnotes.subset(new SelectorPendingFromPreviousPageAndAnchorHasBeenRendered());
                foreach (FOFootnoteBody footnote_body in pending_footnotes)
                {
                    footnote_ids.push_back(footnote_body.containingFootnote.getFootnoteNumber());
                }
            }
            
            // The condition lets i equal the footnote count, so n footnotes give n + 1 trials,
            // from none up to all; a null list runs no trials and leaves solution_containers
            // empty.
            for (int i = 0; footnotes != null && !(i > footnotes.size()); i++)
            {
                int footnote_height = long_region.getHeightOfFootnotes(i);
                // Example: a region height of 600000 with 90000 needed for i footnotes leaves
                // 510000 for the two columns in this trial.
                int attempt_available_b_p_d = region.allocation_block_progression_dimension - footnote_height;
                ExtendedList<BlockLevelNode> working_set = makeWorkingSet(incoming_stack, long_region, _working_set_blocks);
                // Each trial builds a new body region that copies the real one's parent, area
                // fields, column count and waiting footnotes, so the real region is untouched
                // until formatFinal.
                FORegion mutable_region =
                    new FORegionBody(rc, "working-set", eRegionType.body, region.getColumnCount());
                mutable_region.setParent(region.getParent()).setAreaFieldsAndColorsFrom(region, false, true);
                mutable_region.constructChildAreas(rc);
                mutable_region.getUnpositionedFootnoteBlocks().add_range(region.getUnpositionedFootnoteBlocks());
                MainReferenceArea mutable_main_reference_area = mutable_region.getMainReferenceArea();
                mutable_main_reference_area.setAreaFieldsAndColorsFrom(region.getMainReferenceArea(), false, true);
                // Set after the fields are copied from the real main reference area, so this
                // trial's reduced height is not overwritten.
                mutable_main_reference_area.allocation_block_progression_dimension = attempt_available_b_p_d; // fixed args
                AreaStack mutable_stack = new AreaStack(incoming_stack, 2, mutable_region);

                ExtendedList<object> overflow_attempt = new ExtendedList<object>();
                FormattingResult attempt_result = _subformatter_2col.format
                (
                    rc,
                    mutable_region,
                    mutable_stack,
                    working_set,
                    attempt_available_b_p_d,
                    new Spacing(true),
                    overflow_attempt
                );

                ExtendedList<Solution> attempt_solutions = new ExtendedList<Solution>();

                // The main reference area is pushed only for the solution scan, because
                // calculateSolutions reads the sub-region from the stack.
                mutable_stack.push(mutable_region.getMainReferenceArea());
                int current_column_number = 0;
                calculateSolutions(rc, mutable_stack, attempt_available_b_p_d, attempt_solutions, current_column_number);
                mutable_stack.pop();

                Solution choice = _solution_evaluator.chooseBest(rc, _master_region_height, mutable_region, attempt_solutions, true);
                ExtendedList<int> local_footnotes_which_fitted = new ExtendedList<int>();
                ExtendedList<object> local_overflow = new ExtendedList<object>();
                // A trial without a chosen solution adds no Attempt, so it cannot become the
                // winner.
                if (choice != null)
                {
                    // The fitted list is the carried-over ids plus any footnote ids the visitor
                    // finds inside this trial's main reference area.
                    local_footnotes_which_fitted.add_range(footnote_ids);
                    IVisitor gfiimra = new GetFootnoteIdsInsideMainReferenceArea(rc, mutable_main_reference_area, local_footnotes_which_fitted);
                    mutable_main_reference_area.accept(gfiimra);
                    choice.footnotes_attempted = i;

                    Attempt attempt_container = new Attempt();
                    attempt_container.pageSplitSolution = choice;
                    attempt_container.footnotes_attempted = i;
                    attempt_container.available_b_p_d = attempt_available_b_p_d;

                    SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(attempt_container, mutable_region, local_footnotes_which_fitted, i, long_region.getFootnoteReferenceArea(), _master_region_height);
                    solution_containers.push_back(attempt_container);

                }

            } // each conceivable footnote count

            // winner may be null; formatFinal then formats at the region's full height.
            Attempt winner = _helper.getBestAttempt(solution_containers);
            var final_layout = formatFinal(
                rc, incoming_stack, region, blocks, 
                available_b_p_d, 
                spacing_local_copy,
                overflow,
                winner,
                long_region,
                pending_footnotes_go_here);

            return final_layout;
        } // format

        /// <summary>
        /// Runs the real two-column layout on the region, then lays out footnotes into
        /// pending_footnotes_go_here and trims the footnote area to the chosen count. With a
        /// winner, the main reference area's height is first set to the winning trial's height;
        /// without one, the region's full height is used.
        /// </summary>
        FormattingResult formatFinal(
            RenderingContext rc,
            AreaStack stack,
            FORegion region,
            ExtendedList<BlockLevelNode> blocks,
            int available_b_p_d,
            Spacing spacing_test_clone,
            ExtendedList<object> overflow,
            Attempt winner,
            FORegion long_region,
            ExtendedList<FOFootnoteBody> pending_footnotes_go_here
            )
        {
            FormattingResult final_layout = null;
            if (winner == null)
            {
                final_layout = _subformatter_2col.format
                (
                    rc,
                    region,
                    stack,
                    blocks,
                    region.allocation_block_progression_dimension,
                    spacing_test_clone,
                    overflow
                );
            }
            else
            {
                // Keeps the real main reference area's height equal to the height passed to the
                // formatter.
                region.getMainReferenceArea().allocation_block_progression_dimension = winner.available_b_p_d;
                final_layout = _subformatter_2col.format
                (
                    rc,
                    region,
                    stack,
                    blocks,
                    winner.available_b_p_d,
                    spacing_test_clone,
                    overflow
                );
            }

            // Read after the final layout, so the ids reflect anchors actually placed in the
            // region.
            ExtendedList<int> footnote_ids = FootnoteAssist.getListOfFoonoteIdsWithAnchorsPlacedInRegion(region);

            _helper.layoutFootnotesIfAny
            (
                rc,
                stack,
                pending_footnotes_go_here,
                0                   // region_b_p_d
            );


            FootnoteReferenceArea footnote_reference_area = region.getFootnoteReferenceArea();
            int footnotes_to_retain = winner == null ? 0 : winner.footnotes_which_fitted;
            if (winner == null)
            {
                // no body content was left to try: as many waiting footnotes as the region holds, at least one so that they move on
                int waiting = ExtendedList<FOFootnoteBody>.size(region.getUnpositionedFootnoteBlocks());
                footnotes_to_retain = waiting > 0 ? 1 : 0;
                // Example: three waiting footnotes needing 100, 250 and 700 for one, two and three
                // of them, in a region of 600, start at one, grow to two and stop, since 700
                // exceeds 600. The first is kept even if it alone is too tall.
                while (footnotes_to_retain < waiting && region.getHeightOfFootnotes(footnotes_to_retain + 1) <= region.allocation_block_progression_dimension)
                {
                    footnotes_to_retain++;
                }
            }
            footnote_reference_area.retainOnlyFootnotesInSolution(rc, region, footnotes_to_retain, footnote_ids, pending_footnotes_go_here);
            return final_layout;
        } // formatFinal
    } // Formatter2ColFootnotes
} // namespace
