/*
 * Lays out a parent's children in order, running inline nodes through placers that build lines and
 * recursing into block-level children. It advances the container's cumulative block-progression
 * dimension as it goes. It works on a copy of the child list, so placers can push the unplaced
 * remainder of an inline back to the front of the work list, and the same remainder is also
 * inserted into the parent. Placement stops early when a non-absolutely-positioned block ends
 * below the region; the caller learns from the return value whether that happened. Empty lines are
 * filled in at the end.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.regions;
using ibex4.formattingobjects.inline;
using ibex4.constants;
using ibex4.logical;

namespace ibex4.layout
{

internal class ChildPlacer
{

    public static bool placeChildren(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, IParentOfBlockOrInlineLevelNodeList parent_of_children, FOBlock formatted_elements_container, int current_column_number_zerobased)
    {
        BlockLevelNode prev_block_level_child = null;
        // Despite its name, this stays true when every child is placed and becomes false only when
        // placement stops because a block went past the region.
        bool stopped_because_off_region = true;

        // The copy is consumed from the front, so the parent's own list can take insertions while
        // the loop runs.
        ExtendedList<BlockOrInlineLevelNode> children_list = new ExtendedList<BlockOrInlineLevelNode>();
        children_list.add_range(parent_of_children.getCopyOfChildList());

        int sequence_number = 0;
        while (!children_list.empty())
        {
            BlockOrInlineLevelNode obj = children_list.remove_first();
            obj.calcTraits();

            if (obj is InlineLevelNode)
            {
                InlineLevelNode h = (InlineLevelNode)obj;

                if (!(obj is InlineMarker))
                {
                    // Inline markers get no sequence number, so the words in word, marker, word
                    // are numbered 0 and 1.
                    h.sequence_number_ignoring_inline_markers = sequence_number++;
                }

                Placer ctp = InlinePlacerFactory.make(obj);
                if (ctp != null)
                {
                    // An inline formatted before, such as a remainder placed again, gets new edges
                    // before another pass.
                    if (h.num_times_formatted > 0)
                    {
                        h.generateNewEdges(rc);
                    }
                    h.num_times_formatted++;
                    h.getOwnBackgroundFromNested();


                    InlineLevelNode next = ctp.placeNormally(rc, stack, spacing, prev_block_level_child, obj, current_column_number_zerobased);

                    // Leaving an FOLine on the stack would keep it and its floats from being
                    // popped by the caller.
                    if (stack.peek() is FOLine)
                    {
                        stack.pop(); //So that the FOLine and its floats can be popped off
                    }

                    // A non-null result is the part of the inline that was not placed. It is
                    // placed next and also kept in the parent's child list.
                    if (next != null)
                    {
                        children_list.push_front(next);
                        parent_of_children.insert_after(obj, next);
                    }
                }
            }
            else
            {
                // Before a block child, the current paragraph's last line is aligned and spaced
                // and then closed, so following inlines start a new line.
                formatted_elements_container.alignAndSpaceOutLastLineOfPara(rc, stack);
                formatted_elements_container.setActiveLine(null);

                //Position the child block
                BlockLevelNode child_block = (BlockLevelNode)obj;

                child_block.start_encroachment = 0;
                child_block.invalidateIndentCaches();
                // Spacing is resolved between the previous block and this one, and a null previous
                // block marks the first child.
                if (spacing != null)
                {
                    spacing.update(prev_block_level_child, child_block, (prev_block_level_child == null));
                    child_block.space_before = spacing.getResolvedSpace();
                }

                ObjectWithAttributes ra = stack.getReferenceArea();
                if (formatted_elements_container is AReferenceArea)
                {
                    ra = formatted_elements_container;
                }

                // The child is positioned at the container's current cumulative block-progression
                // dimension, then added to the container before its own children are laid out.
                LayoutManager.PositionChildBlock(rc, stack, child_block, formatted_elements_container.cumulative_block_progression_dimension, current_column_number_zerobased);

                formatted_elements_container.push_back_formatted_element(child_block);

                Spacing descendents_spacing = null;

                if (spacing != null)
                {
                    descendents_spacing = spacing.spawnChild(child_block);
                }

                // Each child lays out its own children recursively, with its own limit, its own
                // overflow setting and spacing spawned from this child.
                int bpdl = child_block.getBlockProgressionDimensionLimit();
                bool overflow = child_block.getDiscardOverflow(rc);
                child_block.positionChildBlocks(rc, stack, bpdl, overflow,
                    descendents_spacing, current_column_number_zerobased);
                if (spacing != null)
                {
                    // The child's last descendant may give up its space-after to this child.
                    spacing.absorbSpaceAfterFromLastChild(rc, descendents_spacing, child_block);
                }

                // Absolutely positioned blocks take no room in the flow, never stop placement and
                // do not become the previous block used for spacing.
                if (!child_block.getIsAbsolutelyPositioned())
                {
                    // For example, a block with allocation 120, space-before 6 and space-after 4
                    // adds 130 to the container.
                    int cumulative_bpd = child_block.allocation_block_progression_dimension + child_block.space_before + child_block.space_after;
                    formatted_elements_container.cumulative_block_progression_dimension += cumulative_bpd;


                    // The break leaves the remaining children unplaced, and they stay in the
                    // parent.
                    if (getCanStopFormattingBecauseOffRegion(stack, bpd_limit, obj, obj.getCumulativeOffsetFromReferenceAreaV(stack)))
                    {
                        stopped_because_off_region = false;
                        break;
                    }
                    prev_block_level_child = child_block;
                }

            }
        }

        // populateEmptyLines runs only when something was formatted.
        if (formatted_elements_container.getFormattedLinesAndBlocksCount() > 0)
        {
            formatted_elements_container.populateEmptyLines();
        }

        return stopped_because_off_region;
    }


    /// <summary>
    /// Checks whether the bottom edge of a block, its offset from the reference area plus its
    /// allocation, lies below the region. For example, offset 700 with allocation 150 gives depth
    /// 850, which is off a region of 800.
    /// </summary>
    public static bool getCanStopFormattingBecauseOffRegion(AreaStack stack, int height_limit, ObjectWithAttributes block, int blockCumulativeOffsetFromReferenceAreaV)
    {
        return getCanStopFormattingBecausePointIsOffRegion(stack, height_limit, block, blockCumulativeOffsetFromReferenceAreaV + block.allocation_block_progression_dimension);
    }

    /// <summary>
    /// Returns true only when every guard below passes and the depth is greater than the region's
    /// allocation; a depth equal to it stays on the region.
    /// </summary>
    public static bool getCanStopFormattingBecausePointIsOffRegion(AreaStack stack, int height_limit, ObjectWithAttributes block, int depth_down_region)
    {
        if (stack.getInsideTableFooter())
        {
            return false;
        }
        // Placement stops only when no explicit height limit is given, which int.MaxValue stands
        // for here.
        if (height_limit != int.MaxValue)
        {
            return false;
        }

        // A block rotated relative to the region is never stopped, because vertical depth does not
        // map onto the region there.
        if (block.getCumulativeRotationDegreesFromRegion() != 0)
        {
            return false;
        }

        FORegion r = stack.getRegion();
        if (r == null)
        {
            return false;
        }
        if (r is LimitedRegion)
        { //Don't stop anywhere before the last column.
            return false;
        }
        if (depth_down_region > r.allocation_block_progression_dimension)
        {
            return true;
        }

        return false;
    }




}

}
