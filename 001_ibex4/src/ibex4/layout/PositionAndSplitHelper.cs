using System;
using System.Linq;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.visitors;
using Math = System.Math;

namespace ibex4.layout
{
    /// <summary>
    /// Chooses one of four formatters from the region's column count and whether the page sequence
    /// has footnotes. It also places pending before floats ahead of the body and builds split
    /// solutions for table cells.
    /// </summary>
    class PositionAndSplitHelper
    {
        // This function decides if we should make a new page or column for this region,
        // or whether its content fits entirely in its allocation area, and lays out the
        // body (but not footnotes for the one column case.)
        public void LayoutRegion(AreaStack stack, ExtendedList<object> overflow, RenderingContext rc, ExtendedList<BlockLevelNode> blocks,
            Spacing spacing, ExtendedList<FOFootnoteBody> pendingFootnotesGoHere, bool data_is_complete)
        {
            FORegion region = stack.getRegion();

            int remainingBPD = region.content_block_progression_dimension;

            // Limited regions skip before-float placement, and their result is not recorded on the
            // rendering context.
            if (region.getIsLimited()) // e.g. in title pages
            {
                // limited formatters draw no pages, they use the page area passed to them
                // 1. format all the blocks
                Formatter1ColNoFootnotes formatter = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
                int current_column_number = 0;
                FormattingResult res = formatter.FormatMainReferenceArea(rc, region, stack, blocks, remainingBPD, spacing, overflow, current_column_number);
            }
            else
            {
                // Runs before the body formatter so that any space taken by before floats has
                // already been removed from the main reference area.
                positionBeforeFloats(rc, stack, region);

                FOPageSequence containing_page_sequence = rc.getCurrentPageSequence();
                FormattingResult result = null; // "result" is the reference description.
                // Only a column count of exactly 1 takes the single-column path. Any other count
                // uses the two-column formatters.
                if (region.getColumnCount() == 1)
                {
                    if (containing_page_sequence.getContainsFootnotes())
                    {
                        // The following are parametric over the type of element to be split:
                        Formatter1ColFootnotes formatter = new Formatter1ColFootnotes(region.allocation_block_progression_dimension);
                        // The single-column footnote formatter takes the pending footnotes before
                        // spacing. The two-column one below takes them last.
                        result = formatter.format(rc, region, stack, blocks, remainingBPD, pendingFootnotesGoHere, spacing, overflow);
                    }
                    else
                    {
                        // 1. format all the blocks
                        Formatter1ColNoFootnotes formatter = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
                        int current_column_number = 0;
                        result = formatter.FormatMainReferenceArea(rc, region, stack, blocks, remainingBPD, spacing, overflow, current_column_number);
                    }

                }
                else
                {
                    if (containing_page_sequence.getContainsFootnotes())
                    {
                        // 1. format all the blocks
                        Formatter2ColFootnotes formatter = new Formatter2ColFootnotes(region.allocation_block_progression_dimension);
                        result = formatter.format(rc, region, stack, blocks, remainingBPD, spacing, overflow, pendingFootnotesGoHere);
                    }
                    else
                    {
                        // 1. format all the blocks
                        Formatter2ColNoFootnotes formatter = new Formatter2ColNoFootnotes(region.allocation_block_progression_dimension);
                        result = formatter.format(rc, region, stack, blocks, remainingBPD, spacing, overflow);
                    }
                }

                // Set the last result - for debugging.
                rc.setLastFormattingResult(result);
            }
        }


        /// <summary>
        /// Formats the footnote reference area with the single-column formatter, whatever the
        /// region's column count.
        /// </summary>
        public void layout_footnotes(AreaStack stack, ExtendedList<object> overflow, RenderingContext rc, ExtendedList<BlockLevelNode> blocks,
            Spacing spacing, ExtendedList<object> pendingFootnotesGoHere, bool data_is_complete)

        {
            FORegion region = stack.getRegion();

            int remainingBPD = region.content_block_progression_dimension;

            Formatter1ColNoFootnotes form = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
            form.formatFootnoteReferenceArea(rc, region, stack, blocks, remainingBPD, spacing, overflow);
                // n.b. ignores overflow results
        }



        /// <summary>
        /// Formats pending before floats into the before-float reference area, then takes that
        /// area's height from the main reference area. On overflow the list is kept, so the floats
        /// are tried again on a later call. Only success clears it.
        /// </summary>
        private void positionBeforeFloats(RenderingContext rc, AreaStack existing_stack, FORegion region)
        {
            AreaStack stack = new AreaStack(existing_stack, 3);

            ExtendedList<FOFloat_Before> list = region.getUnpositionedBeforeFloats();
            if (list == null || list.empty())
                return;

            ExtendedList<object> overflow = new ExtendedList<object>();
            Formatter1ColNoFootnotes form = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
            Spacing spacing = new Spacing(true);
            // Floats may use the full allocation height, not the content height.
            int remainingBPD = region.allocation_block_progression_dimension;
            int current_column_number = 0;
            ExtendedList<BlockLevelNode> blocks = new ExtendedList<BlockLevelNode>();
            foreach (BlockLevelNode node in list)
            {
                blocks.push_back(node);
            }
            form.formatBeforeFloatReferenceArea(rc, region, stack, blocks, remainingBPD, spacing, overflow, current_column_number);
            // Returning here leaves the main reference area unchanged and the float list intact.
            if (ExtendedList<object>.empty(overflow) == false)
                return;

            BeforeFloatReferenceArea bfra = region.getBeforeFloatReferenceArea();
            if (bfra != null)
            {
                bfra.recalculateOwnBlockProgressionDimension(rc);
                // A zero-height float area leaves the main area untouched. For example, a float
                // area of 50 turns a main area of 700 at top offset 20 into 650 at offset 70, with
                // the content height also reduced by 50.
                if (bfra.allocation_block_progression_dimension != 0)
                {
                    MainReferenceArea mra = region.getMainReferenceArea();
                    if (mra != null)
                    {
                        // This is broken in the case when there is more than one before float on a page.
                        // It will shrink the bpd to zero, and then the second before float will be drawn on top of the
                        // first.

                        mra.allocation_block_progression_dimension -= bfra.allocation_block_progression_dimension;
                        mra.content_block_progression_dimension -= bfra.allocation_block_progression_dimension;
                        mra.allocation_offset_top_edge += bfra.allocation_block_progression_dimension;
                    }
                }
            }

            // Clearing marks these floats as placed, so a later call does not place them a second
            // time.
            list.clear();
        }

        /// <summary>
        /// A block fits when space before plus its height is at most the available space. With
        /// available 100, space 10 plus 90 fits, but 10 plus 91 does not. In a limited region a
        /// block that does not fit is still accepted when the region's visibility is visible.
        /// </summary>
        public static bool blockFits(RenderingContext rc, FORegion region, int bpdOfBlock, int spaceBefore, int available)
        {
            bool result = (spaceBefore + bpdOfBlock) <= available;
            if (result == false && region.getIsLimited())
            {
                // also consider the allowed overflow
                Visibility vis = region.getVisibility(rc);
                result = vis.visible;
            }
            return result;
        }

       /// <summary>
       /// The comparison is strict. Space before that equals the available space passes, leaving
       /// zero for the block.
       /// </summary>
       public static bool spaceBeforeDoesNotFit(int spaceBefore, int available)
        {
            return spaceBefore > available;
        }

        /// <summary>
        /// Always returns true, so in splitCell every cell that does not fit goes on to partial
        /// solutions.
        /// </summary>
        public static bool blockCrossesEndOfRegion()  // stub for future use
        {
            return true;
        }

        private void addSolutionsForAcceptingPartOfThisBlockToPageBreak(Solution sol, BlockLevelNode block, int remainingSpace)
        {
            GetAreaContext context = new GetAreaContext();
            context.setMps(remainingSpace);
                // NB. block is in this case always positioned and not split, so we don't pass it its accumulated height.
        }

        /// <summary>
        /// The block adds its own partial solutions into sol. Callers check getSubSolutionCount to
        /// learn whether any were produced.
        /// </summary>
        private void addSolutionsForAcceptingPartOfThisBlock(RenderingContext rc, AreaStack stack, Solution sol, BlockLevelNode block, int remainingSpace,
            bool atTopOfPage, int current_column_number)
        {
            GetAreaContext context = new GetAreaContext();
            context.setMps(remainingSpace);
            context.setAtTopOfPage(atTopOfPage); // only needed in case it splits a block/table in-line
            block.getPartialSolutions(rc, stack, sol, context, current_column_number);
        }

        /// <summary>
        /// Returns an empty tree when the cell's space before alone exceeds the space left. A cell
        /// that fits with no breaks yields one solution that accepts it whole. Otherwise the
        /// solution holds the cell's partial solutions, and it is kept only if there is at least
        /// one.
        /// </summary>
        public SolutionTree splitCell(RenderingContext rc, AreaStack stack,
            FORegion region, FOTableCell block, int remainingSpace,
            int current_column_number)
        {
            var result = new SolutionTree();

            int keepWithPrevious = 0;
            int keepWithNext = 0;
            bool atTopOfPage = false;

            int blockBPD = block.content_block_progression_dimension;
            if (spaceBeforeDoesNotFit(block.space_before, remainingSpace))
            {
                return result;
            }

            Solution sol = null;
            if (blockFits(rc, region, blockBPD, block.space_before, remainingSpace))
            {
                sol = new RegionSplittingSolution(null);
                // A cell that fits is still split when a direct child carries a page or column
                // break, so that the break is honoured inside the cell.
                BreakType breakType = containsChildrenWithPageOrColumnBreaks(rc, block, false, false);
                if (breakType != BreakType.None)
                {
                    sol.keep_with_next_or_prev_strength = Math.Max(keepWithPrevious, keepWithNext);
                    addSolutionsForAcceptingPartOfThisBlock(rc, stack, sol, block, remainingSpace, atTopOfPage,
                        current_column_number);
                    if (sol.getSubSolutionCount() > 0)
                    {
                        result.solutions.push_back(sol);
                    }
                }
                else
                {
                    // will continue and set 'last and best' in compareFormattingResults
                    sol.addFullyAcceptedBlock(block); // When we got to here, we accepted the entire block, since there is no p&B before it.
                    sol.keep_with_next_or_prev_strength = Math.Max(keepWithPrevious, keepWithNext);
                    // The cumulative height is the cell's offset from the region plus its content
                    // height. For example, offset 120 and height 40 give 160.
                    sol.setCumulativeBPD(block.getCumulativeOffsetFromRegionV(stack) + blockBPD,
                        block.getIsAbsolutelyPositioned()); // block is in this case always positioned and not split,
                    // so we don't pass it its accumulated height.
                        // N.B. we specify getIsAbsolutelyPositioned here, because we are calling it directly
                    result.solutions.push_back(sol);
                }
            }
            else if (blockCrossesEndOfRegion()) // stubbed
            {
                // block is in this case always positioned and not split, so we don't pass it its accumulated height.
                sol = new RegionSplittingSolution(null);
                addSolutionsForAcceptingPartOfThisBlock(rc, stack, sol, block, remainingSpace,
                    atTopOfPage, current_column_number);
                if (sol.getSubSolutionCount() > 0)
                {
                    result.solutions.push_back(sol);
                }
            }
            return result;
        }
        /**
         *     * Work way through target children searching for a page or column break - return it if found.
         *       Does not go into child blocks (i.e. children of children).
         *     * @param rc
         *     * @param block
         *     * @return the break found
         *
         */

        public static BreakType containsChildrenWithPageOrColumnBreaks(RenderingContext rc, ObjectWithAttributes block,
            bool at_top_of_page, bool at_top_of_column)
        {
            PageOrColumnBreakFindingVisitorExcludeTopLevel visitor
                = new PageOrColumnBreakFindingVisitorExcludeTopLevel(block, at_top_of_page, at_top_of_column);
            // A block that is not IVisitable is never visited, so the visitor's initial break
            // value is returned.
            if (block is IVisitable)
            {
                ((IVisitable)block).accept(visitor);
            }
            return visitor.getBreak();
        }
    }

    /// <summary>
    /// Adds nothing to Solution. Only the type distinguishes it.
    /// </summary>
    class SpanReferenceAreaSplittingSolution : Solution
    {
        public SpanReferenceAreaSplittingSolution(ObjectWithAttributes splitee)
            : base(splitee)
        {
        }
    }
}
