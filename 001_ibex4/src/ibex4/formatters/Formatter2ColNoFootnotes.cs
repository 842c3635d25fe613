/*
 * Lays out block-level nodes in a multi-column region that has no footnotes. format splits the
 * blocks into runs of equal span and pushes the main reference area on the area stack. Each run
 * then goes either to a spanning single-column pass or to a column-by-column pass, and both hand
 * the actual placement to a Formatter1ColNoFootnotes. Runs other than the last are balanced by
 * trial-formatting cloned blocks at several heights and keeping the shortest height that passed.
 * Overflow or a page break stops the run loop, and at the end trailing blocks tied by keeps are
 * moved back onto the front of the overflow list. Every push on the AreaStack is matched by a pop
 * in the same method, so the stack depth is unchanged on return.
 */
using System;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.visitors;

namespace ibex4.formatters
{
    class Formatter2ColNoFootnotes
    {
        int m_master_region_height;

        FormatHelper m_helper;
        /// <summary>
        /// Does the block placement into a single normal-flow area for both the spanning pass and
        /// each column of the column pass, using the master region height given to the constructor.
        /// </summary>
        Formatter1ColNoFootnotes m_subformatter;
        ExtendedList<Solution> m_solution_set = new ExtendedList<Solution>();

        public Formatter2ColNoFootnotes( int master_region_height)
        {
            m_master_region_height = master_region_height;
            m_helper = new FormatHelper();
            m_subformatter = new Formatter1ColNoFootnotes(m_master_region_height);
        }

        /// <summary>
        /// Splits blocks into runs of consecutive blocks whose specified SPAN values are equal,
        /// keeping their order; a new run starts whenever the value changes. Example: spans none,
        /// none, all, none give [b1,b2], [b3], [b4], so equal spans that are not adjacent stay in
        /// separate runs. An empty input gives an empty list.
        /// </summary>
        ExtendedList<ExtendedList<BlockLevelNode>> getSRASets(ExtendedList<BlockLevelNode> blocks)
        {
            ExtendedList<ExtendedList<BlockLevelNode>> sra_set = new ExtendedList<ExtendedList<BlockLevelNode>>();
            ExtendedList<BlockLevelNode> set = null;

            BlockOrInlineLevelNode prev_block = null;

            foreach (BlockLevelNode block in blocks)
            {
                if (prev_block == null)
                {
                    set = new ExtendedList<BlockLevelNode>();
                    set.push_back(block);
                    sra_set.push_back(set);
                }
                else
                {
                    // Equality is on the specified-with-units SPAN value of each block, compared
                    // with Equals against the block just before it.
                    if ( prev_block.get(PropertyIDs.SPAN).getSpecifiedWithUnits().Equals( block.get( PropertyIDs.SPAN).getSpecifiedWithUnits()))
                    {
                        set.push_back(block);
                    }
                    else
                    {
                        set = new ExtendedList<BlockLevelNode>();
                        set.push_back(block);
                        sra_set.push_back(set);
                    }
                }
                prev_block = block;
            }

            return sra_set;
        }

        /// <summary>
        /// Returns the FormattingResult of the last run processed, with overflow forced true when
        /// the keep pass moved blocks. Overflowed items and any runs that were not placed are
        /// appended to the caller's overflow list.
        /// </summary>
        public FormattingResult format(renderer.RenderingContext rc,
            FORegion region, collections.AreaStack stack, ExtendedList<BlockLevelNode> blocks
            , int available_b_p_d, Spacing spacing, ExtendedList<object> overflow )
        {
            Spacing spacing_orig = (Spacing)spacing.Clone();

            ExtendedList<ExtendedList<BlockLevelNode>> sra_set = getSRASets(blocks);

            MainReferenceArea main_ref_area = region.getMainReferenceArea();

            stack.push(main_ref_area);

            ExtendedList<object> overflow_to_return = new ExtendedList<object>();

            SpanReferenceArea sra = null;

            bool at_top_of_page = true;
            bool at_top_of_column = true;

            FormattingResult result_to_return = new FormattingResult();

            int sra_number2 = 0;

            foreach (ExtendedList<BlockLevelNode> sra_blocks in sra_set)
            {
                // Reference comparison against the last run list, so only the final run skips the
                // balancing search in PositionSpanNone.
                bool is_last_sra = sra_blocks == sra_set.last();

                BlockLevelNode first_block = sra_blocks.first();

                // Each run gets its own Clone of the caller's spacing, so every run starts from
                // the spacing passed in rather than the object itself.
                Spacing spacing_save = (Spacing)spacing.Clone();

                // All blocks in a run share one specified SPAN, so the first block decides whether
                // the run spans all columns or is laid out per column.
                if (first_block.getSpanType() == eSpanType.all)
                {
                    result_to_return = positionSpanAll(rc, stack, sra_blocks, spacing_save, overflow_to_return, at_top_of_page, at_top_of_column, sra_number2);
                    sra = result_to_return.sra;
                }
                else
                {
                    result_to_return = PositionSpanNone(rc, stack, sra_blocks, spacing_save
                        , overflow_to_return, is_last_sra, at_top_of_page, sra_number2);
                    sra = result_to_return.sra;
                }

                // Only a run that took height clears the top-of-page and top-of-column flags and
                // grows the main area's cumulative BPD. After a zero-height SRA, the next run is
                // still treated as being at the top of the page.
                if (sra.allocation_block_progression_dimension > 0)
                {
                    at_top_of_page = false;
                    at_top_of_column = false;

                    main_ref_area.cumulative_block_progression_dimension += sra.allocation_block_progression_dimension;
                }

                // overflow_to_return is shared by all runs, but the loop stops the first time it
                // is non-empty, so it is added to overflow at most once. A page break with no
                // overflow also stops the loop, and the remaining runs are passed to
                // addAllRemainingSRASetsToOverflow with the current run index.
                if (!ExtendedList<object>.empty(overflow_to_return) || result_to_return.getIsAPageBreak())
                {
                    if (!ExtendedList<object>.empty(overflow_to_return))
                    {
                        overflow.add_range(overflow_to_return);
                    }

                    m_helper.addAllRemainingSRASetsToOverflow(sra_set, sra_number2, overflow);
                    break;
                }
                // Zero-based index of the current run, passed on as sra_number; PositionSpanNone's
                // search treats index zero as the top of the page.
                sra_number2++; 
            }

            if (!main_ref_area.empty())
            {            
                // Need all the SRAs to calculate the BPD so do not remove them until the end.
                // However, if there are SRAs with container blocks but no normal-flow blocks then
                // calculating the BPD will produce incorrect results as swaths might be spuriously added.

                ExtendedList<object> non_empty_reference_areas = new ExtendedList<object>();

                foreach (SpanReferenceArea child in main_ref_area)
                {
                    if (child.getHasAnyBlocks())
                    {
                        non_empty_reference_areas.push_back(child);
                    }
                }

                // The list is rebuilt only when some SRA was dropped, and the kept SRAs stay in
                // their original order.
                if (non_empty_reference_areas.size() != main_ref_area.size())
                {
                    main_ref_area.clear();
                    main_ref_area.add_range(non_empty_reference_areas);
                }

                if ( !main_ref_area.empty())
                { 
                    // Runs only when at least one non-empty SRA remains; a true return means
                    // blocks were pushed from this page onto the overflow list.
                    bool last_block_moved = removeKeptSpanReferenceAreas(rc, main_ref_area, overflow);

                    if (last_block_moved)
                    {
                        // Moving kept blocks means content now continues past this page, so the
                        // result is flagged as overflowing even if every run fitted.
                        if (result_to_return != null && !result_to_return.overflow )
                        {
                            result_to_return.overflow = true;
                        }
                    }
                }
            }

            stack.pop();

            return result_to_return;
        }

        /// <summary>
        /// Lays out a run whose blocks span all columns as a single column 0 inside a new spanning
        /// SRA. The SRA is returned in result.sra so format can read its height.
        /// </summary>
        FormattingResult positionSpanAll(renderer.RenderingContext rc
            , collections.AreaStack stack
            , ExtendedList<BlockLevelNode> blocks
            , Spacing spacing
            , ExtendedList<object> overflow
            , bool at_top_of_page
            , bool at_top_of_column, int sra_number )
        {
            SpanReferenceArea sra = m_helper.createSRA_All(rc, stack);

            m_helper.positionSRA(rc, stack, sra);

            stack.push(sra);

            // The stack order is SRA and then NRA, so the getRegion and getSubRegion calls below
            // see the new NRA as the current sub-region. Its allocation minus what it already
            // holds gives the height limit.
            NormalFlowReferenceArea nra = m_helper.createNRA(rc, stack, 0);

            stack.push(nra);

            FORegion normal_flow_region = stack.getRegion();
            SubRegion column_region = stack.getSubRegion();

            int column = 0;

            // Overflow from this run goes straight into the caller's list, which format checks
            // after the call.
            FormattingResult result = m_subformatter.FormatScoreCut(
                rc, normal_flow_region
                , stack, blocks, column_region.allocation_block_progression_dimension
                    - column_region.cumulative_block_progression_dimension, spacing, overflow
                    , true, at_top_of_page, at_top_of_column, sra_number, column, false );

            // The two pops undo the NRA and SRA pushes above, in reverse order.
            stack.pop();
            stack.pop();

            result.sra = sra;
            return result;
        }

        /// <summary>
        /// Balances every run except the last by searching for a shorter column height. The last
        /// run is filled column by column at the full remaining height of the sub-region.
        /// </summary>
        FormattingResult PositionSpanNone(renderer.RenderingContext rc
            , collections.AreaStack stack
            , ExtendedList<BlockLevelNode> blocks, Spacing spacing
            , ExtendedList<object> overflow
            , bool is_last_sra, bool at_top_of_page, int sra_number )
        {
            SubRegion column_region = stack.getSubRegion();
            int available_b_p_d = column_region.allocation_block_progression_dimension
                - column_region.cumulative_block_progression_dimension;

            bool attempt_rearrangement = ( !is_last_sra );

            if (attempt_rearrangement)
            {
                // The setting is read before the search and written back after it, so any value
                // left by the trial layouts is replaced with the caller's value.
                bool stop_when_layout_fails = rc.Settings.StopWhenLayoutFails;

                FormattingResult subresult = PositionSpanNone_Rearrange(rc, stack, blocks, spacing
                        , overflow, is_last_sra, at_top_of_page, sra_number );

                rc.Settings.StopWhenLayoutFails = stop_when_layout_fails;

                return subresult;
            }


            return PositionSpanNone_NoRearrange(rc, stack, blocks, spacing
                     , overflow, at_top_of_page, sra_number);
        }


        /// <summary>
        /// Lays out the run once, with the full remaining height of the current sub-region as the
        /// column height.
        /// </summary>
        FormattingResult PositionSpanNone_NoRearrange(renderer.RenderingContext rc
            , collections.AreaStack stack
            , ExtendedList<BlockLevelNode> blocks, Spacing spacing
            , ExtendedList<object> overflow
            , bool at_top_of_page, int sra_number)
        {
            SubRegion column_region = stack.getSubRegion();
            int available_b_p_d = column_region.allocation_block_progression_dimension
                - column_region.cumulative_block_progression_dimension;

            FormattingResult subresult = LayoutEachColumn(rc, stack, available_b_p_d , blocks, spacing
                , overflow, at_top_of_page, sra_number);

            return subresult;
        }

        /// <summary>
        /// Trial-formats clones of the blocks and spacing at height avail_this_attempt into a
        /// throwaway overflow list, so the real blocks and the caller's overflow are not touched.
        /// It then narrows the search window in data: a pass lowers av_max, and a fail raises
        /// av_min. Returns the positioned clones so the caller can read their offsets and heights.
        /// </summary>
        ExtendedList<BlockLevelNode> PositionSpanNone_Rearrange_OneAttempt(renderer.RenderingContext rc
            , collections.AreaStack stack
            , ExtendedList<BlockLevelNode> blocks, Spacing spacing
            , bool is_last_sra, bool at_top_of_page, int sra_number
            , int avail_this_attempt, SubRegion main_ref_area, AttemptData data
            , ExtendedList<RearrangeAttempt> attempts, bool record_this_attempt
            )
        {
            ExtendedList<BlockLevelNode> blocks_cloned = clone(blocks);
            Spacing spacing_cloned = (Spacing)spacing.Clone();
            ExtendedList<object> overflow_cloned = new ExtendedList<object>();

            // The incoming flag is replaced: only the first run of the page is treated as being at
            // the top of the page.
            at_top_of_page = (sra_number == 0);

            FormattingResult subresult = LayoutEachColumn(rc, stack, avail_this_attempt
                , blocks_cloned, spacing_cloned
                , overflow_cloned
                , at_top_of_page, sra_number);

            SpanReferenceArea slave_sra = subresult.sra;

            // Drops the last child of main_ref_area, which is the SRA this trial just added.
            // Without this, trial SRAs would pile up in the area tree.
            main_ref_area.remove_last();

            // A height passes only when nothing overflowed and no keep-with-next blocks remain
            // unresolved at the end of the trial.
            bool passed_layout_test = ExtendedList<object>.empty(overflow_cloned) == true
                && subresult.keep_with_next_blocks_count == 0;

            if (!passed_layout_test)
            {
                data.av_min = avail_this_attempt;
            }
            else
            {
                data.av_max = avail_this_attempt;

                // Only passing heights are recorded, so every RearrangeAttempt depth is a height
                // at which the run fits. left_col_is_smaller comes from the trial SRA's
                // getColumnsAreUnbalanced.
                if (record_this_attempt && attempts != null)
                {
                    RearrangeAttempt attempt = new RearrangeAttempt(avail_this_attempt);
                    if (subresult != null && subresult.sra != null)
                    {
                        attempt.left_col_is_smaller = subresult.sra.getColumnsAreUnbalanced();
                    }

                    attempts.push_back(attempt);
                }
            }

            return blocks_cloned;
        }

        /// <summary>
        /// Searches for the smallest column height at which the run still fits without overflow,
        /// then lays out the real blocks once at the chosen height.
        /// </summary>
        FormattingResult PositionSpanNone_Rearrange(renderer.RenderingContext rc
            , collections.AreaStack stack
            , ExtendedList<BlockLevelNode> blocks, Spacing spacing
            , ExtendedList<object> overflow
            , bool is_last_sra, bool at_top_of_page, int sra_number )
        {
            SubRegion column_region = stack.getSubRegion();
            int available_b_p_d = column_region.allocation_block_progression_dimension
                - column_region.cumulative_block_progression_dimension;

            // When the visitor finds breaks among the blocks, the search is skipped and the run is
            // laid out once at the full remaining height.
            ContainsChildrenWithBreaksVisitor visitor = new ContainsChildrenWithBreaksVisitor(true, true, at_top_of_page);

            blocks.accept(visitor);
            bool contains_breaks = visitor.getResult();

            if (contains_breaks)
            {
                FormattingResult result = LayoutEachColumn(rc, stack, available_b_p_d, blocks, spacing,
                     overflow, at_top_of_page, sra_number);
                return result;
            }

            // Search limits: at most 30 trials per pass. A pass stops when a step is smaller than
            // valid_delta or when a trial height drops below 12 * 1000.
            int num_attempts_to_find_solution = 30;
            int valid_delta = 6 * 1000;

            ExtendedList<RearrangeAttempt> attempts = new ExtendedList<RearrangeAttempt>();

            bool at_least_one = false;

            // Makes two passes, each with a fresh window from 0 to the available height. Pass 0
            // bisects. Pass 1 steps 1/1.3 of the way into the window while the window is wider
            // than 3 * valid_delta, and bisects after that. Both passes add to the same attempts
            // list.
            for (int loop = 0; loop < 2; loop++)
            {
                int avail_this_attempt = available_b_p_d;

                AttemptData data = new AttemptData();

                int previous_attempt_av = 0;
                data.av_min = 0;
                data.av_max = available_b_p_d;

                for (int attempt = 0; attempt < num_attempts_to_find_solution; attempt++)
                {
                    if (loop == 0)
                    {
                        // Example with 100000 available: the first trial is 50000. If it passes,
                        // av_max becomes 50000 and the next trial is 25000. If that fails, av_min
                        // becomes 25000 and the next trial is 37500.
                        avail_this_attempt = data.av_min + (data.av_max - data.av_min) / 2;
                    }
                    else
                    {
                        float denom = 1.3f;
                        if (data.av_max - data.av_min > 3 * valid_delta)
                        {
                            // Example: a window of 0 to 100000 gives 0 + (int)(100000 / 1.3) =
                            // 76923 as the first trial of the second pass.
                            avail_this_attempt = data.av_min + (int)((data.av_max - data.av_min) / denom);
                        }
                        else
                        {
                            avail_this_attempt = data.av_min + (data.av_max - data.av_min) / 2;
                        }
                    }

                    // previous_attempt_av starts at 0, so the first trial passes this test unless
                    // it is under 6000. In the bisection example, 50000, 25000, 37500 and 31250
                    // all run; the next trial, 34375 or 28125, is 3125 away and ends the pass.
                    if (Math.Abs(avail_this_attempt - previous_attempt_av) < valid_delta)
                    {
                        break;
                    }

                    if (avail_this_attempt < 12 * 1000)
                    {
                        break;
                    }

                    // Clone everything because we're going to need to try formatting many times before 
                    // we get the desired result.

                    PositionSpanNone_Rearrange_OneAttempt(rc, stack, blocks, spacing, is_last_sra, at_top_of_page, sra_number
                        , avail_this_attempt, column_region, data, attempts, record_this_attempt: true);

                    previous_attempt_av = avail_this_attempt;
                }

                // The attempts list is shared by both passes, so this checks every recorded
                // attempt so far for one whose left column is not the smaller.
                foreach (RearrangeAttempt rearrange_attempt in attempts)
                {
                    if (!rearrange_attempt.left_col_is_smaller)
                    {
                        at_least_one = true;
                    }
                }
            }

            // Fallback when no recorded attempt has a left column that is not the smaller: do one
            // unbounded trial to learn where the blocks land, then try their offsets as heights.
            if ( !at_least_one)
            {
                FORegion main_region = stack.getRegion();

                // The column count defaults to 1 when the stack has no region.
                int columns = 1;

                if (main_region != null)
                {
                    columns = main_region.getColumnCount();
                }

                AttemptData data = new AttemptData();
                data.av_min = 0;
                data.av_max = available_b_p_d;

                {

                    // This trial uses int.MaxValue as its height and passes null for attempts, so
                    // it is never recorded; only the fresh data bounds change.
                    ExtendedList<BlockLevelNode> test = PositionSpanNone_Rearrange_OneAttempt(rc, stack, blocks, spacing, is_last_sra
                        , at_top_of_page, sra_number, int.MaxValue, column_region, data, null, record_this_attempt: false);

                        if ( !ExtendedList<BlockLevelNode>.empty( test ))
                        {
                            int total_height = 0;

                            foreach (ObjectWithAttributes obj in test)
                            {
                                total_height += obj.content_block_progression_dimension;
                            }

                            // Candidates are tried only when the summed content BPD of the clones
                            // is under the available height times (columns + 1).
                            if (total_height < available_b_p_d * (columns+1) )
                            {
                                ExtendedList<int> heights_to_try = new ExtendedList<int>();

                                // We do not know the best setting for avtp, so let's see what is possible
                                // and use that instead.
                                foreach (ObjectWithAttributes obj in test)
                                {
                                    // Candidate heights are the clone top offsets above half the
                                    // available height and at most the available height times
                                    // (columns + 1). Example: with 100000 available and 2 columns,
                                    // offsets in (50000, 300000] are kept, and each one is
                                    // trialled and recorded if it passes.
                                    int this_avtp = obj.allocation_offset_top_edge;

                                    if (!(this_avtp > available_b_p_d / 2))
                                    {
                                        continue;
                                    }

                                    if ( this_avtp > available_b_p_d * (columns + 1) )
                                    {
                                        continue;
                                    }


                                    heights_to_try.push_back(this_avtp);
                                }

                                foreach(int height in heights_to_try)
                                {
                                    ExtendedList<BlockLevelNode> test2 = PositionSpanNone_Rearrange_OneAttempt(rc, stack, blocks, spacing, is_last_sra
                                        , at_top_of_page, sra_number, height, column_region, data, attempts, true);
                                }

                            }

                        }
           
                }
            }

            // No trial height passed. The first run of the page is laid out once at the full
            // height.
            if (attempts == null || attempts.empty())
            {
                if (sra_number == 0)
                {
                    FormattingResult last_one = LayoutEachColumn(rc, stack, available_b_p_d, blocks, spacing
                    , overflow, at_top_of_page, sra_number);
                    SpanReferenceArea sra = last_one.sra;

                    return last_one;
                }
                else
                {
                    // A later run first gets a trial on clones to see whether keep-with-next
                    // blocks would be left unresolved. The trial SRA is then removed again.
                    ExtendedList<BlockLevelNode> blocks_cloned = clone(blocks);
                    Spacing spacing_cloned = (Spacing)spacing.Clone();
                    ExtendedList<object> overflow_cloned = new ExtendedList<object>();

                    at_top_of_page = (sra_number == 0);

                    FormattingResult subresult = LayoutEachColumn(rc, stack, available_b_p_d
                        , blocks_cloned, spacing_cloned
                        , overflow_cloned
                        , at_top_of_page, sra_number);


                    column_region.remove_last();

                    // When keeps remain, the whole run is moved into overflow and blocks is
                    // cleared. The result is flagged as overflow, and its sra is the trial SRA
                    // that was already removed from the sub-region.
                    if (subresult.keep_with_next_blocks_count > 0)
                    {
                        overflow.add_range(blocks);
                        blocks.clear();

                        subresult.overflow = true;
                        return subresult;
                    }

                    FormattingResult last_one = LayoutEachColumn(rc, stack, available_b_p_d, blocks, spacing
                       , overflow, at_top_of_page, sra_number);
                    SpanReferenceArea sra = last_one.sra;

                    return last_one;

                }
            }

            // Both minima start at the available height, so the chosen height never exceeds it.
            // Heights whose left column is not the smaller take precedence. Example: attempts
            // 40000 (smaller), 45000 (not smaller) and 52000 (not smaller) give 45000.
            int min_col_height = available_b_p_d;

            int min_larger_col_height = available_b_p_d;
            bool found_nonzero = false;

            foreach (RearrangeAttempt attempt in attempts)
            {
                if (!attempt.left_col_is_smaller)
                {
                    found_nonzero = true;
                    min_larger_col_height = (int)Math.Min(min_larger_col_height, attempt.depth);
                }
                min_col_height = (int)Math.Min(min_col_height, attempt.depth);
            }

            if (found_nonzero)
            {
                min_col_height = min_larger_col_height;
            }

            // The real layout uses the original blocks, spacing and overflow list at the chosen
            // height.
            FormattingResult result2 = LayoutEachColumn(rc, stack, min_col_height, blocks, spacing
                , overflow, at_top_of_page, sra_number);

            return result2;
        }

        /// <summary>
        /// Returns a new list holding the Clone of each block, in the same order; what each Clone
        /// copies depends on BlockLevelNode.
        /// </summary>
        ExtendedList<BlockLevelNode> clone(ExtendedList<BlockLevelNode> blocks)
        {
            ExtendedList<BlockLevelNode> rval = new ExtendedList<BlockLevelNode>();
            foreach (BlockLevelNode block in blocks)
            {
                BlockLevelNode clone = (BlockLevelNode)block.Clone();
                rval.push_back(clone);
            }

            return rval;
        }

        /// <summary>
        /// Builds one column SRA and fills up to getColumnCount columns at the same height, feeding
        /// each column's overflow into the next. The last column's overflow, or the overflow from a
        /// page-type break, goes to the caller. The keep-with-next count is the maximum over the
        /// columns that ran.
        /// </summary>
        FormattingResult LayoutEachColumn(renderer.RenderingContext rc
            , collections.AreaStack stack
            , int available_b_p_d, ExtendedList<BlockLevelNode> blocks
            , Spacing spacing, ExtendedList<object> overflow
            , bool at_top_of_page, int sra_number)
        {
            FORegion fo_region = stack.getRegion();
            SubRegion column_region = stack.getSubRegion();

            SpanReferenceArea_None sra = m_helper.createSRA_None(rc, stack);
            m_helper.positionSRA(rc, stack,  sra );

            stack.push(sra);

            int columns = fo_region.getColumnCount();

            // The working input for the current column; after each column it is replaced by that
            // column's overflow.
            ExtendedList<BlockLevelNode> blocks_out = new ExtendedList<BlockLevelNode>(blocks);

            FormattingResult result = new FormattingResult();

            int keep_count = 0;

            for (int column = 0; column < columns; column++)
            {
                ExtendedList<object> overflow2 = new ExtendedList<object>();

                // Each column gets its own NRA, pushed for the call and popped before the overflow
                // checks, so every exit path below leaves only the SRA on the stack.
                NormalFlowReferenceArea nra = m_helper.createNRA_MultiColumn(rc, stack, column, true);
                stack.push(nra);

               bool at_top_of_column = true;

                FormattingResult subresult
                   = m_subformatter.FormatScoreCutImpl(rc, fo_region, stack, blocks_out, available_b_p_d
                   , spacing, overflow2, true, true, at_top_of_page, at_top_of_column, sra_number, column, false );

                keep_count = (int)Math.Max(keep_count, subresult.keep_with_next_blocks_count);

                stack.pop();

                // Empty overflow means everything fitted in this column, so the remaining columns
                // stay empty.
                if (ExtendedList<object>.empty(overflow2))
                {
                    result.terminating_break_type = subresult.terminating_break_type;
                    result.keep_with_next_blocks_count = subresult.keep_with_next_blocks_count;

                    break;
                }

                // A page-type break ends the SRA: what is left goes to the caller instead of to
                // the next column.
                if (subresult.terminating_break_type == BreakType.odd_page
                    || subresult.terminating_break_type == BreakType.even_page
                    || subresult.terminating_break_type == BreakType.page_before
                    || subresult.terminating_break_type == BreakType.page_after)
                {
                    overflow.add_range(overflow2);
                    result.terminating_break_type = subresult.terminating_break_type;
                    result.keep_with_next_blocks_count = subresult.keep_with_next_blocks_count;

                    break;
                }

                // Example with 2 columns: column 0's overflow becomes column 1's input, and column
                // 1's overflow goes to the caller.
                if (column + 1 < columns)
                {
                    blocks_out.clear();
                    blocks_out.add_range(overflow2);
                }
                else
                {
                    overflow.add_range(overflow2);
                    result.terminating_break_type = subresult.terminating_break_type;
                    result.keep_with_next_blocks_count = subresult.keep_with_next_blocks_count;

                    break;
                }
            }

            stack.pop();

            result.sra = sra;
            // Overwrites the per-branch count with the maximum across all columns that ran,
            // whichever branch ended the loop.
            result.keep_with_next_blocks_count = keep_count;

            return result;
        }

        /// <summary>
        /// Moves the trailing blocks of the page that are tied by keep-with-next or
        /// keep-with-previous within a page or column onto the front of overflow. Returns true only
        /// when at least one block moved.
        /// </summary>
        bool removeKeptSpanReferenceAreas(renderer.RenderingContext rc, MainReferenceArea main_ref_area, ExtendedList<object> overflow)
        {
            // With no overflow there is no following content for the last block to stay with.
            if (ExtendedList<object>.empty(overflow))
            {
                return false;
            }

            // Nothing to do if there is only one span reference area

            if (main_ref_area.size() < 2)
            {
                return false;
            }

            // Get a list of BLs in NRAs in columns. 

            ExtendedList<object> block_list = new ExtendedList<object>();

            // Collected in area order (SRA, then NRA, then positioned block), so the last entry of
            // block_list is the last block on the page.
            foreach (SpanReferenceArea sra in main_ref_area)
            {
                if ( sra.empty() )
                {
                    continue;
                }

                foreach (NormalFlowReferenceArea nra in sra)
                {
                    ExtendedList<BlockLevelNode> blocks = new ExtendedList<BlockLevelNode>();

                    nra.getPositionedBlocks(blocks);

                    if (ExtendedList<BlockLevelNode>.empty(blocks))
                    {
                        continue;
                    }

                    foreach (BlockLevelNode block in blocks)
                    {
                        LinkStructure link = new LinkStructure();
                        link.block = block;
                        link.nra = nra;
                        link.sra = sra;

                        block_list.push_back(link);
                    }
                }
            }

            if (ExtendedList<object>.empty(block_list))
            {
                return false;
            }

            // Move blocks with keep_with_next=always or keep_with_previous=always

            ExtendedList<object> moved_blocks = new ExtendedList<object>();

            // Walks back from the last block. The last block is tested against the first overflow
            // item, and every earlier block against its successor. The walk stops at the first
            // block with no keep tying it forward.
            for (int ii = block_list.size() - 1; ii >= 0; ii--)
            {
                LinkStructure block_curr = (LinkStructure)block_list.getAt(ii);

                if (ii == block_list.size() - 1)
                {
                    if (block_curr.block.getHasKeepWithNextWithinPageOrColumn())
                    {
                        moved_blocks.push_back(block_curr);

                        continue;
                    }

                    // The first overflow item is cast to ObjectWithAttributes; if it is null,
                    // nothing moves.
                    ObjectWithAttributes overflow_item = (ObjectWithAttributes)overflow.first();

                    if (overflow_item == null)
                    {
                        return false;
                    }

                    if (overflow_item.getHasKeepWithPrevWithinPageOrColumn())
                    {
                        moved_blocks.push_back(block_curr);

                        continue;
                    }

                    // The last block is not tied to what follows, so no block moves.
                    return false;
                }

                if (block_curr.block.getHasKeepWithNextWithinPageOrColumn())
                {
                    block_curr.keep_with_next = true;
                    moved_blocks.push_back(block_curr);
                    continue;
                }

                LinkStructure block_next = (LinkStructure)block_list.getAt(ii + 1);

                if (block_next.block.getHasKeepWithPrevWithinPageOrColumn())
                {
                    block_next.keep_with_prev = true;
                    moved_blocks.push_back(block_curr);
                    continue;
                }

                break;
            }

            // If every positioned block would move, none moves, which keeps the page from being
            // emptied.
            if (ExtendedList<object>.size(moved_blocks) == ExtendedList<object>.size(block_list))
            {
                return false;
            }

            bool boo = false;

            // moved_blocks is in reverse page order, and push_front reverses it again. Example:
            // with A, B, C on the page and B, C moved, moved_blocks is [C, B], and the overflow
            // becomes B, C followed by the earlier overflow.
            foreach (LinkStructure link in moved_blocks)
            {
                link.nra.removePositionedBlock(link.block);

                overflow.push_front(link.block);
                boo = true;
            }

            return boo;
        }
    }
}
