/*
 * Lays out blocks in a region that has several columns, where the blocks may mix span "all" with
 * non-spanning content. format splits the incoming blocks into runs of consecutive span-all and
 * non-span-all blocks and places each run as a span reference area, one below the other. Span-all
 * runs go through a single normal-flow area, and other runs are filled column by column through
 * LayoutEachColumn. Runs other than the last go through PositionSpanNone_Rearrange, which searches
 * for a shorter height by trial layouts on cloned blocks and removes each trial from the
 * sub-region again. Afterwards, span areas with no blocks are dropped and trailing blocks bound by
 * keep constraints are moved to overflow. All methods share one AreaStack: each pushes an area
 * before formatting into it and pops it afterwards.
 */
using System;
using System.Linq;
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.regions;
using ibex4.collections;
using ibex4.constants;
using ibex4.logical;
using ibex4.visitors;
using ibex4.utils.helpers;

namespace ibex4.formatters
{
    class Formatter2ColNoFootnotesAnySpan
    {
        private int _master_region_height;
        private FormatHelper _helper;
        /// <summary>
        /// Single-column formatter reused for the one column of span-all runs and for every column
        /// of other runs.
        /// </summary>
        private Formatter1ColNoFootnotes _subformatter;
        private ExtendedList<Solution> _solution_set = new ExtendedList<Solution>();

        public Formatter2ColNoFootnotesAnySpan(int master_region_height) {
            _master_region_height = master_region_height;
            _helper = new FormatHelper();
            _subformatter = new Formatter1ColNoFootnotes(_master_region_height);
        }

        /// <summary>
        /// Groups consecutive blocks into runs by whether their specified SPAN value is "all". A
        /// switch between "all" and any other value starts a new run, and neighbours on the same
        /// side share one. For spans none, none, all, all, none this gives [none, none], [all,
        /// all], [none]. Order is kept, and an empty list gives no runs.
        /// </summary>
        private ExtendedList<ExtendedList<BlockLevelNode>> getSRASets(ExtendedList<Object> blocks) {
            ExtendedList<ExtendedList<BlockLevelNode>> returns = new ExtendedList<ExtendedList<BlockLevelNode>>();

            ExtendedList<BlockLevelNode> current_sra_set = null;
            BlockOrInlineLevelNode prev_block = null;
            String prev_span_val = "";
            foreach (BlockLevelNode block in blocks) {
                // The first block always opens the first run and sets the value that the next
                // block is compared against.
                if (prev_block == null) {
                    current_sra_set = new ExtendedList<BlockLevelNode>();
                    current_sra_set.push_back(block);
                    returns.push_back(current_sra_set);
                    prev_span_val = block.get((short)eProperty.SPAN).getSpecifiedWithUnits();
                }
                else {
                    String current_span_val = block.get((short)eProperty.SPAN).getSpecifiedWithUnits();
                    bool starts_new_set = false;
                    // Only the all/not-all distinction matters, so differing non-"all" values
                    // still share a run.
                    if ("all".Equals(prev_span_val)) {
                        if ("all".Equals(current_span_val)) {
                            starts_new_set = false;
                        }
                        else {
                            starts_new_set = true;
                        }
                    }
                    else {
                        // prev_span_val isn't "all". 
                        if ("all".Equals(current_span_val)) {
                            starts_new_set = true;
                        }
                        else {
                            starts_new_set = false;
                        }
                    }
                    if (!starts_new_set) {
                        current_sra_set.push_back(block);
                    }
                    else {
                        current_sra_set = new ExtendedList<BlockLevelNode>();
                        current_sra_set.push_back(block);
                        returns.push_back(current_sra_set);
                    }
                    // Each block is compared with its immediate predecessor, not with the first
                    // block of its run.
                    prev_span_val = current_span_val;
                }
                prev_block = block;
            }

            return returns;
        }

        /// <summary>
        /// Places the runs in order and adds each run's used height to the main reference area. It
        /// stops at the first run that overflows or ends with a page break, and moves that run's
        /// overflow and the runs not yet formatted into the caller's overflow. Returns the result
        /// of the last run formatted. The main reference area stays pushed for the whole call.
        /// </summary>
        public FormattingResult format(RenderingContext rc, FORegion region, AreaStack stack, ExtendedList<Object> blocks, int available_b_p_d, Spacing spacing, ExtendedList<Object> overflow)
        {
            Spacing master_spacing = (Spacing)spacing.Clone();
            ExtendedList<ExtendedList<BlockLevelNode>> sra_sets = getSRASets(blocks);
            MainReferenceArea main_ref_area = region.getMainReferenceArea();
            stack.push(main_ref_area);

            ExtendedList<Object> sra_overflow = new ExtendedList<Object>();

            SpanReferenceArea sra = null;
            bool first_sra_of_page = true;
            bool first_sra_of_column = true;
            FormattingResult formatting_result = new FormattingResult();
            int sra_number = 0;

            foreach (ExtendedList<BlockLevelNode> one_sra_block_set in sra_sets)
            {
                bool is_last_sra = Object.ReferenceEquals(one_sra_block_set, sra_sets.last());
                BlockLevelNode first_block = one_sra_block_set.first();
                // Each run starts from a fresh clone of the caller's spacing, so spacing changes
                // made while formatting one run do not carry into the next.
                Spacing one_sra_set_spacing = (Spacing)spacing.Clone();
                // The first block's span type chooses the layout for the whole run.
                if (first_block.getSpanType() == eSpanType.all)
                {
                    formatting_result = positionSpanAll(rc, stack, one_sra_block_set, one_sra_set_spacing, 
                            sra_overflow, first_sra_of_page, first_sra_of_column, sra_number);
                    sra = formatting_result.sra;
                }
                else
                {
                    // The last run is laid out without a height search, and earlier runs are
                    // searched; see PositionSpanNotAll.
                    formatting_result = PositionSpanNotAll(rc, stack, one_sra_block_set, one_sra_set_spacing, 
                                sra_overflow, is_last_sra, first_sra_of_page, sra_number);
                    sra = formatting_result.sra;
                }
                // At present this gets the allocations back from the child areas
                if (sra.allocation_block_progression_dimension > 0)
                {
                    // A run that used any height means later runs are no longer at the top of the
                    // page or column. A zero-height run leaves both flags as they were.
                    first_sra_of_page = false;
                    first_sra_of_column = false;

                    // Keeps the main reference area's running total of used height up to date as
                    // runs are stacked.
                    main_ref_area.cumulative_block_progression_dimension += sra.allocation_block_progression_dimension;
                }
               
                // After overflow or a page break nothing more goes on this page. This run's
                // overflow is added first, then the helper is given the run list and the current
                // index to move the remaining runs into overflow, and the loop ends.
                if (!ExtendedList<Object>.empty(sra_overflow) || formatting_result.getIsAPageBreak()) {
                    if (!ExtendedList<Object>.empty(sra_overflow)) {
                        overflow.add_range(sra_overflow);
                    }
                    _helper.addAllRemainingSRASetsToOverflow(sra_sets, sra_number, overflow);
                    break;
                }
                sra_number++;
            }

            // Span areas without blocks are removed. The children are rebuilt only when at least
            // one was empty, so the keep check below sees only areas with content.
            if (!main_ref_area.empty()) {
                ExtendedList<Object> nonempty_sras = new ExtendedList<Object>();
                foreach (SpanReferenceArea one_sra in main_ref_area) {
                    if (one_sra.getHasAnyBlocks()) {
                        nonempty_sras.push_back(one_sra);
                    }
                }
                if (ExtendedList<Object>.size(nonempty_sras) != main_ref_area.size()) {
                    main_ref_area.clear();
                    main_ref_area.add_range(nonempty_sras);
                }
                if (!main_ref_area.empty()) {
                    // The result's overflow flag is raised only when blocks were cut here. A flag
                    // that is already set is left as it is.
                    bool made_overflow = removeKeptSpanReferenceAreas(rc, main_ref_area, overflow);
                    if (made_overflow) {
                        if (formatting_result != null && !formatting_result.overflow) {
                            formatting_result.overflow = true;
                        }
                    }
                }
            }

            // Balances the push of the main reference area at the start of the call.
            stack.pop();

            return formatting_result;
        }

        /// <summary>
        /// Lays out a span-all run in a span area from createSRA_All. That area holds one
        /// normal-flow area for column 0, which the single-column subformatter fills within the
        /// sub-region's remaining space (allocation minus cumulative dimension). Both areas are
        /// popped in reverse order of pushing, and the span area is attached to the result so
        /// format can read its height.
        /// </summary>
        private FormattingResult positionSpanAll(RenderingContext rc, AreaStack stack,
                ExtendedList<BlockLevelNode> blocks, Spacing spacing, ExtendedList<Object> overflow, 
                bool at_top_of_page, bool at_top_of_column, int sra_number)
        {
            // There is only one block
            SpanReferenceArea sra = _helper.createSRA_All(rc, stack);
            _helper.positionSRA(rc, stack, sra);

            stack.push(sra);
            NormalFlowReferenceArea nra = _helper.createNRA(rc, stack, 0);
            stack.push(nra);

            FORegion region = stack.getRegion();
            SubRegion sub_region = stack.getSubRegion();

            int keep_with_next_blocks_count = 0;

            FormattingResult formatting_result = _subformatter.FormatScoreCut(rc,
                        region, stack, blocks,
                        sub_region.allocation_block_progression_dimension - sub_region.cumulative_block_progression_dimension,
                        spacing, overflow, true, at_top_of_page, at_top_of_column, sra_number, 
                        keep_with_next_blocks_count, false);
            stack.pop();
            stack.pop();
            formatting_result.sra = sra;
            return formatting_result;
        }

        /// <summary>
        /// The last run is laid out column by column in the space left, and every earlier
        /// non-span-all run goes through the height search. For runs [none], [all], [none], the
        /// first is searched and the third is not.
        /// </summary>
        private FormattingResult PositionSpanNotAll(RenderingContext rc, AreaStack stack,
                ExtendedList<BlockLevelNode> blocks, Spacing spacing, ExtendedList<Object> overflow, 
                bool is_last_sra, bool at_top_of_page, int sra_number)
        {
            SubRegion current_sub_region = stack.getSubRegion();
            int available_b_p_d = current_sub_region.allocation_block_progression_dimension - current_sub_region.cumulative_block_progression_dimension;            
            bool is_not_last = !is_last_sra;
            if (!is_not_last)
            {
                return PositionSpanNotAll_NoRearrange(rc, stack, blocks, spacing, overflow, at_top_of_page, sra_number);
            }
            else
            {
                return PositionSpanNone_Rearrange(rc, stack, blocks, spacing, overflow, is_last_sra, at_top_of_page, sra_number);
            }
        }
        /// <summary>
        /// One layout in all the space the sub-region has left, filling columns in order with no
        /// search.
        /// </summary>
        private FormattingResult PositionSpanNotAll_NoRearrange(RenderingContext rc, AreaStack stack,
                ExtendedList<BlockLevelNode> blocks, Spacing spacing, ExtendedList<Object> overflow, 
                bool at_top_of_page, int sra_number)
        {
            SubRegion current_sub_region = stack.getSubRegion();
            int available_b_p_d = current_sub_region.allocation_block_progression_dimension - current_sub_region.cumulative_block_progression_dimension;

            FormattingResult fres = LayoutEachColumn(rc, stack,
                                available_b_p_d, blocks,
                                spacing, overflow, at_top_of_page, sra_number);
            return fres;
        }
        
        /// <summary>
        /// Runs one trial layout of the run at height avail_this_attempt, using cloned blocks, a
        /// cloned spacing and a private overflow list, so the trial works on copies. It narrows the
        /// window in data: a trial that overflows or leaves keep-with-next blocks pending is too
        /// short and raises av_min, and otherwise it fits and lowers av_max. When
        /// record_this_attempt is set, fitting trials are added to attempts with whether the area
        /// reported unbalanced columns. Returns the cloned blocks as the trial positioned them.
        /// </summary>
        private ExtendedList<BlockLevelNode> PositionSpanNone_Rearrange_OneAttempt(RenderingContext rc, 
                AreaStack stack, 
                ExtendedList<BlockLevelNode> blocks,
                Spacing spacing, 
                ExtendedList<Object> overflow, 
                bool is_last_sra, 
                bool at_top_of_page, 
                int sra_number, 
                int avail_this_attempt,
                SubRegion main_ref_area,
                AttemptData data,
                ExtendedList<Object> attempts,
                bool record_this_attempt)
        {
            ExtendedList<BlockLevelNode> attempt_blocks = clone(blocks);

            Spacing attempt_spacing = (Spacing)spacing.Clone();
            ExtendedList<Object> attempt_overflow = new ExtendedList<Object>();

            // The argument is replaced: only the first run on the page counts as at the top.
            at_top_of_page = (sra_number==0);

            FormattingResult attempt_formatting_result = LayoutEachColumn(rc, stack, 
                                avail_this_attempt, attempt_blocks, attempt_spacing,
                                attempt_overflow, at_top_of_page, sra_number);

            SpanReferenceArea attempt_sra = attempt_formatting_result.sra;

            // Removes the last area from the sub-region so the trial layout does not stay in
            // place.
            main_ref_area.remove_last();

            if (!ExtendedList<Object>.empty(attempt_overflow) 
                || attempt_formatting_result.keep_with_next_blocks_count > 0) {
                data.av_min = avail_this_attempt;
            }
            else {
                data.av_max = avail_this_attempt;
                if (record_this_attempt && attempts != null) {
                    RearrangeAttempt attempt = new RearrangeAttempt(avail_this_attempt);
                    if (attempt_formatting_result != null && attempt_formatting_result.sra != null) {                        
                        attempt.left_col_is_smaller = attempt_formatting_result.sra.getColumnsAreUnbalanced();                        
                    }
                    attempts.push_back(attempt);
                }
            }
            return attempt_blocks;
        }
        
        /// <summary>
        /// Searches for a height at which a non-final run fits its columns. Runs with children that
        /// carry breaks skip the search and are laid out once. Otherwise, two passes of up to 30
        /// trials each narrow a window between 0 and the available height. When no recorded trial
        /// has a left column that is not smaller, extra trials are made at block positions from one
        /// unbounded layout. The run is finally laid out at the lowest recorded height, or in the
        /// full space when nothing was recorded.
        /// </summary>
        private FormattingResult PositionSpanNone_Rearrange(RenderingContext rc, AreaStack stack,
                ExtendedList<BlockLevelNode> blocks, Spacing spacing, ExtendedList<Object> overflow, 
                bool is_last_sra, bool at_top_of_page, int sra_number)
        {
            SubRegion current_sub_region = stack.getSubRegion();
            int available_b_p_d = current_sub_region.allocation_block_progression_dimension - current_sub_region.cumulative_block_progression_dimension;            
            
            ContainsChildrenWithBreaksVisitor vis = new ContainsChildrenWithBreaksVisitor(true, true, at_top_of_page);
            blocks.accept(vis);

            // With breaks present the run is laid out once in the full space, and no trials are
            // made.
            if (vis.getResult()) {
                FormattingResult fres = LayoutEachColumn(rc, stack,
                                                            available_b_p_d, blocks,
                                                            spacing, overflow, at_top_of_page, sra_number);
                return fres;
            }
            
            // Collects fitting trials from both passes and from the extra trials below. It is not
            // cleared between passes.
            ExtendedList<Object> attempts = new ExtendedList<Object>();
                    
            // Each pass stops after 30 trials, when a new height is within 6000 of the previous
            // one, or when a height would be under 12000.
            int step_size = 30;
            int stop_if_closer_than = 6000;
            bool certain_left_col_is_wider = false;            
            // Pass 0 bisects the window. Pass 1 starts again from a fresh window and, while that
            // window is wider than 18000 (three times the stop distance), probes at av_min plus
            // the window divided by 1.3, nearer the top. With 200000 available, pass 0 first tries
            // 100000 and pass 1 first tries 153846.
            for (int do_again = 0; do_again < 2; do_again++) {
                int avail_this_attempt = available_b_p_d;
                AttemptData data = new AttemptData();
                int previous_attempt = 0;
                data.av_min = 0;                    
                data.av_max = available_b_p_d;                
                for (int attempt_number = 0; attempt_number < step_size; attempt_number++) {
                    if (do_again == 0) {
                        avail_this_attempt = data.av_min
                            + (data.av_max - data.av_min) / 2;
                    }
                    else {
                        float divide_by = 1.3f;
                        if (data.av_max - data.av_min > 3 * stop_if_closer_than) {
                            avail_this_attempt = data.av_min
                                + (int)((data.av_max - data.av_min)
                                        / divide_by);
                        }
                        else {
                            avail_this_attempt = data.av_min
                                + (data.av_max - data.av_min) / 2;
                        }
                    }

                    // Successive heights closer than 6000 mean the window is narrow enough.
                    // Because previous_attempt starts at 0, a first height under 6000 also stops
                    // the pass.
                    if (Math.Abs(avail_this_attempt - previous_attempt) < stop_if_closer_than) {
                        break;
                    }
                    // Heights under 12000 are never tried.
                    if (avail_this_attempt < 12000) {
                        break;
                    }

                    // The returned blocks are not used here; only the window in data and the
                    // attempts list change.
                    PositionSpanNone_Rearrange_OneAttempt(rc, stack, blocks, spacing,
                            overflow, is_last_sra, at_top_of_page, sra_number,
                            avail_this_attempt, current_sub_region, 
                            data, attempts, true);
                    previous_attempt = avail_this_attempt;
                }

                // Go through and check whether any indicates that the left column
                // is as big or bigger.                        
                foreach (RearrangeAttempt one_attempt in attempts) {
                    if (!one_attempt.left_col_is_smaller) {
                        certain_left_col_is_wider = true;
                    }
                }
            }
            
            // Runs when every recorded trial had a smaller left column, or none was recorded. One
            // layout with unbounded height (int.MaxValue) gives block positions. Each block whose
            // top offset is at least half the available height becomes an extra trial height, e.g.
            // a block at 60000 of 100000.
            if (!certain_left_col_is_wider) {
                AttemptData data = new AttemptData();
                data.av_min = 0;
                data.av_max = available_b_p_d;
                ExtendedList<BlockLevelNode> attempt_blocks = 
                    PositionSpanNone_Rearrange_OneAttempt(rc, stack, blocks,
                                spacing, overflow, is_last_sra, at_top_of_page,
                                sra_number, int.MaxValue, current_sub_region,
                                data, null, false);

                if (!ExtendedList<BlockLevelNode>.empty(attempt_blocks)) {
                    ExtendedList<Object> ys_to_add_further_attempts = new ExtendedList<Object>();
                    foreach (ObjectWithAttributes re in attempt_blocks) {
                        int abpd = re.allocation_offset_top_edge;
                        if (abpd >= available_b_p_d / 2) {
                            ys_to_add_further_attempts.push_back(abpd);
                        }
                    }
                    foreach (int avail_this_attempt in ys_to_add_further_attempts) {
                        PositionSpanNone_Rearrange_OneAttempt(rc, stack, blocks,
                                spacing, overflow, is_last_sra, at_top_of_page,
                                sra_number, avail_this_attempt, current_sub_region,
                                data, attempts, true);
                    }
                }
            }
                       
            // No trial fitted, so the run is laid out without the search.
            if (ExtendedList<Object>.empty(attempts)) {
                // The first run on the page is laid out once in the full space.
                if (sra_number == 0) {
                    FormattingResult fres = LayoutEachColumn(rc, stack,
                                                available_b_p_d, blocks, spacing,
                                                overflow, at_top_of_page, sra_number);
                    SpanReferenceArea sra1 = fres.sra;
                    return fres;
                }
                else {
                    // Try a not balanced layout of the blocks to see if it will fit at all.
                    ExtendedList<BlockLevelNode> attempt_blocks = clone(blocks);

                    Spacing attempt_spacing = (Spacing)spacing.Clone();
                    ExtendedList<Object> attempt_overflow = new ExtendedList<Object>();

                    // The top-of-page flag is recomputed from the run index, as in the trial
                    // method.
                    at_top_of_page = (sra_number == 0);

                    FormattingResult attempt_formatting_result = LayoutEachColumn(rc, stack, available_b_p_d, 
                                        attempt_blocks, attempt_spacing,
                                        attempt_overflow, at_top_of_page, sra_number);

                    // Removes this unbalanced trial from the sub-region before deciding.
                    current_sub_region.remove_last();

                    // Pending keep-with-next blocks move the whole run to overflow and empty
                    // blocks. The trial's result, whose area was already removed, is returned with
                    // overflow set.
                    if (attempt_formatting_result.keep_with_next_blocks_count > 0) {
                        // Do not balance colums, as that wll break "keep-with-next.within-page" 
                        overflow.add_range(blocks);
                        blocks.clear();
                        attempt_formatting_result.overflow = true;
                        return attempt_formatting_result;
                    }
                    else {
                        // Try again but with block-by-block positioning of blocks.
                        FormattingResult fres = LayoutEachColumn(rc, stack,
                                                        available_b_p_d,
                                                        blocks, spacing,
                                                        overflow, at_top_of_page, sra_number);
                        SpanReferenceArea sra1 = fres.sra;
                        return fres;
                    }
                }
            }
            else
            {
                // Picks the smallest recorded height, preferring trials whose left column was not
                // smaller. With an 80000 trial whose left column is smaller and a 90000 trial
                // whose left column is not, 90000 is used. Both minima start at the available
                // height, so the choice never exceeds it.
                int lowest_depth = available_b_p_d;
                int lowest_depth_leftneg = available_b_p_d;
                bool left_neg_depths_exist = false;

                foreach (RearrangeAttempt attempt in attempts) {
                    if (!attempt.left_col_is_smaller) {
                        left_neg_depths_exist = true;
                        lowest_depth_leftneg = Math.Min(lowest_depth_leftneg, attempt.depth);
                    }                    
                    lowest_depth = Math.Min(lowest_depth, attempt.depth);
                }
                if (left_neg_depths_exist) {
                    lowest_depth = lowest_depth_leftneg;
                }
                FormattingResult result = LayoutEachColumn(rc, stack,
                        lowest_depth, blocks, spacing, overflow, 
                        at_top_of_page, sra_number);
                
                return result;
            }
        }

        /// <summary>
        /// Copies each block with its Clone method so trial layouts position copies instead of the
        /// run's own blocks.
        /// </summary>
        private ExtendedList<BlockLevelNode> clone(ExtendedList<BlockLevelNode> blocks)
        {
            ExtendedList<BlockLevelNode> returns = new ExtendedList<BlockLevelNode>();
            foreach (BlockLevelNode block in blocks) {
                BlockLevelNode copy =  (BlockLevelNode)block.Clone();
                returns.push_back(copy);
            }
            return returns;            
        }

        /// <summary>
        /// Will examine the positioned blocks in an entire SRA set to determine whether there 
        /// are any blocks at the bottom of the last column that have keep-with-next.within-page
        /// applied. If there are, those blocks and any before them that are keep-near or that
        /// is keep-with-next will be cut from the bottom of the page so they can be moved
        /// to the top of be nest page.
        /// </summary>
        private bool removeKeptSpanReferenceAreas(RenderingContext rc, 
                MainReferenceArea main_ref_area,
                ExtendedList<Object> overflow)
        {
            // Nothing is cut when nothing already overflows or the area holds fewer than two span
            // areas.
            if (ExtendedList<Object>.empty(overflow)) {
                return false;
            }
            if (main_ref_area.size() < 2) {
                return false;
            }
                        
            // Flattens the positioned blocks into page order, span area by span area and column by
            // column. Each entry remembers its column and span area so the block can be removed
            // from its column later.
            ExtendedList<Object> anchors = new ExtendedList<Object>();
            foreach (SpanReferenceArea one_sra in main_ref_area) {
                if (one_sra.empty()) {
                    continue;
                }
                foreach (NormalFlowReferenceArea one_nra in one_sra) {
                    ExtendedList<BlockLevelNode> one_col_blocks = new ExtendedList<BlockLevelNode>();
                    one_nra.getPositionedBlocks(one_col_blocks);
                    if (ExtendedList<BlockLevelNode>.empty(one_col_blocks)) {
                        continue;
                    }
                    foreach (BlockLevelNode one_block in one_col_blocks) {
                        LinkStructure link = new LinkStructure();
                        link.block = one_block;
                        link.nra = one_nra;
                        link.sra = one_sra;
                        anchors.push_back(link);                        
                    }
                }
            }

            if (ExtendedList<Object>.empty(anchors)) {
                return false;
            }

            ExtendedList<Object> linked = new ExtendedList<Object>();
            // Walks back from the last block. The last block starts the chain if it keeps with
            // next or the first overflow item keeps with previous; otherwise nothing is cut. Each
            // earlier block joins while it keeps with next or the block after it keeps with
            // previous, and the first block that does neither ends the chain.
            for (int j = anchors.size() - 1; j >= 0; j--) {                
                LinkStructure one_link = (LinkStructure)anchors.getAt(j);
                if (j == anchors.size() - 1) {
                    if (one_link.block.getHasKeepWithNextWithinPageOrColumn()) {                            
                        linked.push_back(one_link);
                    }                       
                    else {
                        // If overflow yields no first element there is nothing to stay with, so
                        // nothing is cut.
                        ObjectWithAttributes first_overflow_element = (ObjectWithAttributes)overflow.first();
                        if (first_overflow_element == null) {
                            return false;
                        }
                        if (first_overflow_element.getHasKeepWithPrevWithinPageOrColumn()) {
                            linked.push_back(one_link);
                            continue;
                        }
                        return false;                        
                    }
                }
                else {
                    if (one_link.block.getHasKeepWithNextWithinPageOrColumn()) {
                        one_link.keep_with_next = true;
                        linked.push_back(one_link);
                        continue;
                    }
                    else {
                        LinkStructure next_link = (LinkStructure)anchors.getAt(j+1);
                        if (next_link.block.getHasKeepWithPrevWithinPageOrColumn()) {
                            next_link.keep_with_prev = true;
                            linked.push_back(one_link);
                            continue;
                        }
                    }
                    break;
                }
            }

            // A chain that reaches the first block would empty the page, so nothing is cut then.
            if (ExtendedList<Object>.size(linked) == ExtendedList<Object>.size(anchors)) {
                return false;
            }

            bool made_overflow = false;
            // linked holds blocks last-first, so pushing each to the front of overflow restores
            // page order. For chain [c, b], c goes in front and then b, giving b, c, followed by
            // the old overflow.
            foreach (LinkStructure l in linked) {
                l.nra.removePositionedBlock(l.block);
                overflow.push_front(l.block);
                made_overflow = true;
            }
            return made_overflow;
        }

        /// <summary>
        /// Creates and positions a span area for a non-span-all run and fills its columns through a
        /// list of constraints. At first there is one constraint per column, each with top 0 and
        /// height available_b_p_d. Each constraint gets its own normal-flow area, and the blocks
        /// that overflow one constraint become the input for the next. The loop stops when a column
        /// leaves no overflow, when a page break ends a column, or after the last constraint, and
        /// the remaining overflow goes to the caller. The result carries the span area and the
        /// largest keep-with-next count of any column.
        /// </summary>
        private FormattingResult LayoutEachColumn(RenderingContext rc, AreaStack stack,
                int available_b_p_d, ExtendedList<BlockLevelNode> blocks, Spacing spacing,
                ExtendedList<Object> overflow, bool at_top_of_page, int sra_number)
        {
            FORegion region = stack.getRegion();
            SubRegion sub_region = stack.getSubRegion();

            SpanReferenceArea_None sra = _helper.createSRA_None(rc, stack);
            _helper.positionSRA(rc, stack, sra);

            stack.push(sra);

            int col_count = region.getColumnCount();
            // Working list for the current constraint, replaced by each column's overflow as the
            // loop advances.
            ExtendedList<BlockLevelNode> blocks_to_put_in_sra = new ExtendedList<BlockLevelNode>(blocks);

            FormattingResult fres = new FormattingResult();

            ExtendedList<Object> subregion_constraints = new ExtendedList<Object>();
            for (int i = 0; i < col_count; i++) {
                SubRegionConstraint col_con = new SubRegionConstraint();
                col_con.column_number = i;
                col_con.allocation_offset_top_edge = 0;
                col_con.allocationBlockProgressionDimension = available_b_p_d;
                subregion_constraints.push_back(col_con);
            }

            // The largest count over all columns, which replaces the per-column values copied into
            // fres at the stopping points.
            int keep_with_next_count = 0;
            // Index into the constraints. reshapeSubregions can add or remove constraints, so the
            // bound is read again on every pass.
            int around_second_item = 0;
            int last_col_number = -1;
            while (around_second_item < subregion_constraints.size())
            {
                SubRegionConstraint col_con = (SubRegionConstraint)subregion_constraints.getAt(around_second_item);
                ExtendedList<Object> col_overflow = new ExtendedList<Object>();

                NormalFlowReferenceArea nra = _helper.createNRA_MultiColumn(rc, 
                                stack,
                                col_con.column_number, false);
                // The area starts at the constraint's top offset, which reshapeSubregions may have
                // moved below a spanning block.
                nra.allocation_offset_top_edge = col_con.allocation_offset_top_edge;
                nra.content_offset_top_edge = 0; // This makes it count from top edge.
                nra.setColumnNumber(col_con.column_number);
                sra.push_back(nra);
                stack.push(nra); // pushed at "nra" stage, not "positioned-block".
                bool is_first_col = false;
                // A column number above the last one marks the first constraint of a new column,
                // and that constraint is treated as the top of the page. Further constraints in
                // the same column, left by reshapeSubregions, are not.
                if (col_con.column_number > last_col_number) {
                    is_first_col = true;
                    at_top_of_page = true;
                }
                FormattingResult col_formatting_result = _subformatter.FormatScoreCutImpl(rc, 
                                                                    region, 
                                                                    stack, 
                                                                    blocks_to_put_in_sra,
                                                                    col_con.allocationBlockProgressionDimension,
                                                                    spacing, 
                                                                    col_overflow, true, 
                                                                    true, // at_top_of_column
                                                                    at_top_of_page,
                                                                    is_first_col,
                                                                    sra_number,
                                                                    col_con.column_number, false);
                last_col_number = col_con.column_number;
                at_top_of_page = false;
                keep_with_next_count = Math.Max(keep_with_next_count, col_formatting_result.keep_with_next_blocks_count);
                
                bool next_col_exists = false;
                // With no overflow every remaining block fit, so later constraints stay unused.
                if (ExtendedList<Object>.empty(col_overflow)) {
                    fres.terminating_break_type = col_formatting_result.terminating_break_type;
                    fres.keep_with_next_blocks_count = col_formatting_result.keep_with_next_blocks_count;
                    stack.pop(); // pushed at "nra" stage, not "positioned-block".
                    break;
                }
                else if (col_formatting_result.terminating_break_type == BreakType.odd_page
                        || col_formatting_result.terminating_break_type == BreakType.even_page
                        || col_formatting_result.terminating_break_type == BreakType.page_before
                        || col_formatting_result.terminating_break_type == BreakType.page_after
                        ) {
                    // All columns have to stop if there is a page overflow
                    overflow.add_range(col_overflow);
                    fres.terminating_break_type = col_formatting_result.terminating_break_type;
                    fres.keep_with_next_blocks_count = col_formatting_result.keep_with_next_blocks_count;
                    stack.pop(); // pushed at "nra" stage, not "positioned-block".
                    break;
                }
                else {
                    // While more constraints remain, this column's overflow is carried on to the
                    // next one; after the last constraint it goes to the caller.
                    if (around_second_item + 1 < subregion_constraints.size()) {
                        // There are still more columns to position, overflow is for the next column,
                        // and use the column overflow rather than what's there.
                        blocks_to_put_in_sra.clear();
                        blocks_to_put_in_sra.add_range(col_overflow);
                        next_col_exists = true;
                    }
                    else {
                        overflow.add_range(col_overflow);
                        fres.terminating_break_type = col_formatting_result.terminating_break_type;
                        fres.keep_with_next_blocks_count = col_formatting_result.keep_with_next_blocks_count;
                        stack.pop(); // pushed at "nra" stage, not "positioned-block".
                        break;
                    }
                }
                
                // reshape the other areas - no sense to try to 
                // optimize the layout with lots of white space in it.                
                if (next_col_exists) {
                    // Clipped to 0,0 - but width can go over the edge of the container. This is
                    // no good for Split then Span, in which case the overflow element in the SRA
                    // needs to raise up to the top of the remaining available block-progression-dimensions
                    // for non-SPAN: ALL flow.
                    if (!sra.empty()) {
                        // Only the area just filled is examined, and its column number is the
                        // first column the spanning blocks cover.
                        NormalFlowReferenceArea lastn = sra.getNFRA_last();
                        reshapeSubregions(rc, stack, subregion_constraints, lastn, 
                                col_con.column_number);
                    }
                }

                // Every path through the loop pops its normal-flow area exactly once: here, or
                // before each break.
                stack.pop(); // pushed at "nra" stage, not "positioned-block".
                around_second_item++;
            }
            // Pops the span area pushed before the loop.
            stack.pop();
            fres.sra = sra;
            fres.keep_with_next_blocks_count = keep_with_next_count;
            return fres;
        }
        
        // Knock the subregions so they don't overlap a given nra.
        private void reshapeSubregions(RenderingContext rc, AreaStack stack, 
                ExtendedList<Object> constraints, NormalFlowReferenceArea current_col,
                int current_column_number_zerobased)
        {
            // Collects the blocks in the column just filled that span more than one column.
            // Nothing changes when there are none or the stack has no region.
            ExtendedList<Object> immediate = new ExtendedList<Object>();

            FindBlockLevelBlocksWithSpanMoreThanOneVisitor vis = 
                new FindBlockLevelBlocksWithSpanMoreThanOneVisitor(rc, immediate);

            current_col.accept(vis);
            
            if (immediate.empty()) {
                return;
            }

            FORegion region = stack.getRegion();
            if (region == null) {
                return;
            }

            // A block with span s in column c covers columns c to c+s-1; span 2 in column 0 covers
            // columns 0 and 1. Only constraints of later columns inside that range are changed.
            foreach (BlockLevelNode one_block_and_a_half in immediate) {
                int span = one_block_and_a_half.getSpan();
                int first_col_number = current_column_number_zerobased;
                int last_col_number = current_column_number_zerobased + span - 1;
                // Pieces of a constraint smaller than 12000 are discarded instead of kept as
                // narrow strips.
                int min_size = 12000;
                int constraints_index = 0;

                // The block occupies ox to oy, measured from the region top, over its allocation
                // height. Space after is added when it is retained or forced.
                int ox = one_block_and_a_half.getCumulativeOffsetFromRegionV(stack);
                int whitespace_bpd = one_block_and_a_half.allocation_block_progression_dimension;
                int oy = ox + whitespace_bpd;

                Spacing spacing = new Spacing(true);
                spacing.updateSpaceAfterCurrentBlock(one_block_and_a_half);
                if (spacing.requestedSpaceAfterRetain || spacing.requestedSpaceAfterForced) {
                    oy += spacing.requestedSpaceAfter;
                }
                

                while (constraints_index < ExtendedList<Object>.size(constraints)) {
                    SubRegionConstraint constraint =
                        (SubRegionConstraint)constraints.getAt(constraints_index);
                    // Skips constraints of the current or earlier columns and of columns past the
                    // block's span.
                    if (constraint.column_number <= current_column_number_zerobased) {
                        constraints_index++;
                        continue;
                    }
                    int column_number = constraint.column_number;
                    if (column_number > last_col_number) {
                        constraints_index++;
                        continue;
                    }
                    int col_start = column_number;
                    if (col_start < first_col_number) {
                        constraints_index++;
                        continue;
                    }
                    int s_top = constraint.allocation_offset_top_edge;
                    int s_bot = s_top + constraint.allocationBlockProgressionDimension;

                    // Constraints that the block does not reach, above or below, are left alone.
                    if (ox > s_bot) {
                        constraints_index++;
                        continue;
                    }
                    if (oy < s_top) {
                        constraints_index++;
                        continue;
                    }
                    
                    // A constraint wholly covered by the block is removed. The index stays put
                    // because the next constraint shifts into its place.
                    if (ox <= s_top && oy >= s_bot) {
                        constraints.remove_at(constraints_index);
                        continue;
                    }
                    else if (ox >= s_top && oy <= s_bot) {
                        SubRegionConstraint copy = new SubRegionConstraint();
                        copy.allocation_offset_top_edge =
                            constraint.allocation_offset_top_edge;
                        copy.allocationBlockProgressionDimension = ox
                                - s_top;
                        copy.column_number = constraint.column_number;

                        if (copy.allocationBlockProgressionDimension > min_size) {
                            constraints.insert_before(constraint, copy);
                            constraints_index++;
                        }
                        constraint.allocation_offset_top_edge += (oy - s_top);
                        constraint.allocationBlockProgressionDimension =
                            s_bot - oy;
                        if (constraint.allocationBlockProgressionDimension < min_size) {
                            constraints.remove(constraint);
                        }
                        else {
                            constraints_index++;
                        }
                        continue;
                    }
                    else if (oy < s_top) {
                        int diff = s_top - oy;
                        constraint.allocationBlockProgressionDimension -= diff;
                        constraint.allocation_offset_top_edge += diff;
                        if (constraint.allocationBlockProgressionDimension < min_size) {
                            constraints.remove(constraint);
                        }
                        else {
                            constraints_index++;
                        }
                    }
                    else if (oy < s_bot) {
                        int diff = ox - s_bot;
                        constraint.allocationBlockProgressionDimension -= diff;
                        if (constraint.allocationBlockProgressionDimension < min_size) {
                            constraints.remove(constraint);
                        }
                        else {
                            constraints_index++;
                        }
                    }
                    else {
                        // The block starts inside the constraint and runs past its bottom, so the
                        // constraint keeps only the part above the block. For top 0, height 100000
                        // and a block from 80000, the height becomes 80000.
                        constraint.allocationBlockProgressionDimension = ox - s_top;
                        if (constraint.allocationBlockProgressionDimension < min_size) {
                            constraints.remove(constraint);
                        }
                        else {
                            constraints_index++;
                        }
                    }
                }
            }
        }
    }
}
