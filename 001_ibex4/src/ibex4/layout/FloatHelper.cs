using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.utils;
using System;

namespace ibex4.layout {
    internal class FloatHelper {
        /// <summary>
        /// Horizontal overlap of the float's far edge with the block, which is negative when they
        /// do not meet. Left float at 10 with ipd 50 and block at 30: 10 + 50 - 30 = 30. Right
        /// float at 300 and block at 100 with ipd 250: 100 + 250 - 300 = 50.
        /// </summary>
        public static int intrusion(RenderingContext rc, AreaStack stack, FOFloatBase flot, ObjectWithAttributes block) {
            int beginFloatCumulativeOffsetFromReferenceAreaH = flot.getCumulativeOffsetFromReferenceAreaH(stack);
            int beginBlockCumulativeOffsetFromReferenceAreaH = block.getCumulativeOffsetFromReferenceAreaH(stack);
            int inner = 0;

            bool isLeft = flot.getIsEffectivelyLeft(rc);
            if (isLeft) {
                inner = beginFloatCumulativeOffsetFromReferenceAreaH + flot.allocation_ipd
                    - beginBlockCumulativeOffsetFromReferenceAreaH;
            }
            else {
                inner = beginBlockCumulativeOffsetFromReferenceAreaH + block.allocation_ipd
                    - beginFloatCumulativeOffsetFromReferenceAreaH;
            }
            return inner;
        }

        /// <summary>
        /// "left" and "right" are treated exactly like "start" and "end". Unrecognised values leave
        /// the block where it is.
        /// </summary>
        public void adjustForClear(RenderingContext rc, AreaStack stack, ObjectWithAttributes ref_area, string clear, ObjectWithAttributes block) {
            if ("none".Equals(clear)) {
                // do nothing
            }
            else if ("start".Equals(clear)) {
                this.placeObjectClearIsStart(rc, stack, ref_area, block);
            }
            else if ("left".Equals(clear)) {
                this.placeObjectClearIsStart(rc, stack, ref_area, block);
            }
            else if ("end".Equals(clear)) {
                this.placeObjectClearIsEnd(rc, stack, ref_area, block);
            }
            else if ("right".Equals(clear)) {
                this.placeObjectClearIsEnd(rc, stack, ref_area, block);
            }
            else if ("inside".Equals(clear)) {
                this.placeObjectClearIsInside(rc, stack, ref_area, block);
            }
            else if ("outside".Equals(clear)) {
                this.placeObjectClearIsOutside(rc, stack, ref_area, block);
            }
            else if ("both".Equals(clear)) {
                // For "both", start runs first, so the end pass measures from the already lowered
                // position.
                this.placeObjectClearIsStart(rc, stack, ref_area, block);
                this.placeObjectClearIsEnd(rc, stack, ref_area, block);
            }
        }

        // Move down the flow (by changing the invisible border of the area
        // we're in) so that the object 'block' is allocated below the point
        // bottom.  If bottom is not positive or the object block is already below bottom,
        // do nothing.
        private void moveDown(AreaStack stack, ObjectWithAttributes block, int bottom) {
            // if there are no floats at all, then we can not do anything
            if (bottom <= 0) {
                return;
            }

            // move block below the bottom here
            int blockCumulativeOffsetFromReferenceAreaV = block.getCumulativeOffsetFromReferenceAreaV(stack);

            // bottom allows for the edge of the bottommost float, so we need a +1 here
            int delta_down = bottom - blockCumulativeOffsetFromReferenceAreaV;

            if (delta_down > 0) {
                // move it down
                block.space_before += delta_down + 1;
                // The top edge moves together with space_before so the allocation stays consistent
                // with the added space.
                block.allocation_offset_top_edge += delta_down + 1;
            }
        }

        // place an object where xsl:clear == start.
        private void placeObjectClearIsStart(RenderingContext rc, AreaStack stack, ObjectWithAttributes ref_area, ObjectWithAttributes flot) {
            int bottom = ref_area.getBottomOfLowestFloat(rc, "start");

            // move object down in the flow so that it is on the first
            // free section of area.
            this.moveDown(stack, flot, bottom);
        }

        // place an object where xsl:clear == end.
        private void placeObjectClearIsEnd(RenderingContext rc, AreaStack stack, ObjectWithAttributes ref_area, ObjectWithAttributes flot) {
            int bottom = ref_area.getBottomOfLowestFloat(rc, "end");

            // move object down in the flow so that it is on the first free
            // section of area.
            this.moveDown(stack, flot, bottom);
        }

        // place an object where xsl:clear == inside.
        private void placeObjectClearIsInside(RenderingContext rc, AreaStack stack, ObjectWithAttributes ref_area, ObjectWithAttributes flot) {
            int bottom = ref_area.getBottomOfLowestFloat(rc, "inside");
            this.moveDown(stack, flot, bottom);
        }

        // place an object where xsl:clear == outside.
        private void placeObjectClearIsOutside(RenderingContext rc, AreaStack stack, ObjectWithAttributes ref_area, ObjectWithAttributes flot) {
            int bottom = ref_area.getBottomOfLowestFloat(rc, "outside");
            this.moveDown(stack, flot, bottom);
        }

        // this is special to floats in that it does not demand space in the inline
        // progression dimension (no next pages)
        public void placeFloat(RenderingContext rc, AreaStack stack, ObjectWithAttributes ref_area, FOBlock block, FOFloatBase flot,
                int inferred_float_width, int current_column_number_zerobased) {
            // this all has to do with setting up the current frame for the floating block.
            ValueCache2 inline_vc_container = new ValueCache2(ref_area);
            // These must be stored before the ipd is overwritten below, so that the rollback at
            // the end restores the original widths.
            inline_vc_container
                .store("allocation_inline_progression_dimension")
                .store("content_inline_progression_dimension");

            int original_max_ipd = ref_area.content_ipd;

            // this will tell us where we can be placed
            ref_area.allocation_ipd = inferred_float_width;
            // Until the rollback, ref_area reports the float width as its own. Anything laid out
            // in between sees that width.
            ref_area.content_ipd = inferred_float_width;

            // generate a fake area stack that contains only one level above the enclosing
            // area (so that the float may not intrude backwards into the editorial page).
            AreaStack fake = (AreaStack)stack.Clone();
            // ref_area must be on the stack. Only the clone is trimmed, so the caller's stack is
            // left unchanged.
            while (fake.peek() != ref_area) {
                fake.pop();
            }

            // we need to cleanup this before this operation because there is no other hook that
            // is called for the space-before.maximum.
            flot.space_before = 0;

            // do the layout of the float as a fake-block-child of the referenced area.
            // NOTE that we have to tell the inline placement routine to use a zero-size window
            // above us.  Otherwise our content will avoid, e.g. floats above us that are not
            // actually relevant.
            LayoutManager.PositionChildBlock(rc, fake, flot, 0, current_column_number_zerobased);

            // Here, we add the float to the referenced area, which thereafter is responsible
            // for placing it on the page, since it can not split into two consecutive pages.

            // First, we offset the object vertically to clear anything that needs to be cleared.
            //
            string val = flot.@get(ePropName.Clear).getSpecifiedWithUnits();
            // Clearing is measured against the full stack, not the trimmed one.
            this.adjustForClear(rc, stack, ref_area, val, flot);

            // Next, we might have to move it down so that it may not intrude upwards
            // into the block that emitted it; all floats are put
            // after original_partition_bottom.
            int original_partition_bottom = block.getCumulativeOffsetFromReferenceAreaV(stack) + block.cumulative_block_progression_dimension;
            int cumulativeOffsetFromReferenceAreaV = flot.getCumulativeOffsetFromReferenceAreaV(stack);
            // Example: block at 100 with a cumulative bpd of 40 gives a partition bottom of 140. A
            // float at 120 is moved down by 20.
            if (cumulativeOffsetFromReferenceAreaV < original_partition_bottom) {
                int delta_down_this_much = original_partition_bottom - cumulativeOffsetFromReferenceAreaV;
                flot.allocation_offset_top_edge += delta_down_this_much;
            }

            // we may also need to swap left and right 
            bool swap = false;
            // Right floats, outside floats on odd pages and inside floats on even pages are
            // aligned to the end edge. With content_ipd 400 and float ipd 150, the left edge
            // becomes 250.
            bool isEffectivelyRight = flot.getIsEffectivelyRight(rc);
            if (isEffectivelyRight) {
                swap = true;
            }
            else {
                bool pageIsOdd = rc.getLogicalPageNumberIsOdd();
                if (pageIsOdd && flot.getIsOutside()) {
                    swap = true;
                }
                else if (!pageIsOdd && flot.getIsInside()) {
                    swap = true;
                }
            }
            if (swap) {
                flot.allocation_offset_left_edge = block.content_ipd - flot.allocation_ipd;
            }

            ExtendedList<object> floats = ref_area.getFloatsDescendantFromThisRefArea();
            if (!ExtendedList<object>.empty(floats)) {
                // The first pass finds the largest intrusion from floats on the opposite side.
                // Vertical overlap is not checked there.
                int min_push = 0;
                int currrentOffsetFromReferenceAreaH = flot.getCumulativeOffsetFromReferenceAreaH(stack);
                int blockCumulativeOffsetFromReferenceAreaH = block.getCumulativeOffsetFromReferenceAreaH(stack);

                foreach (FOFloatBase foFloat in floats) {

                    bool any_effectivelyLeft = foFloat.getIsEffectivelyLeft(rc);
                    bool any_effectivelyRight = foFloat.getIsEffectivelyRight(rc);

                    if (any_effectivelyLeft && isEffectivelyRight) {
                        //
                        // 1. There is a left float, and the current float is right.  the current float is
                        // pushed left so as to be immediately next to the right.
                        //
                        int floatCumulativeOffsetFromReferenceAreaH = foFloat.getCumulativeOffsetFromReferenceAreaH(stack);
                        int intrusion = (floatCumulativeOffsetFromReferenceAreaH + foFloat.allocation_ipd)
                            - blockCumulativeOffsetFromReferenceAreaH;
                        min_push = Math.Max(min_push, intrusion);
                    }
                    else if (any_effectivelyRight && !isEffectivelyRight) {
                        //
                        // 2. There is a right float, and the current float is left.  The current float
                        // is pushed right so as to be immediately next to the right float.
                        //
                        int intrusion = foFloat.getCumulativeOffsetFromReferenceAreaH(stack) - blockCumulativeOffsetFromReferenceAreaH;
                        min_push = Math.Max(min_push, intrusion);
                    }
                }

                // The second pass resolves same-side and opposite-side conflicts, but only for
                // floats that overlap this one vertically.
                foreach (FOFloatBase foFloat in floats) {

                    bool floatEffectivelyLeft = foFloat.getIsEffectivelyLeft(rc);
                    bool floatEffectivelyRight = foFloat.getIsEffectivelyRight(rc);

                    if (floatEffectivelyLeft || floatEffectivelyRight) {
                        // Recomputed on every iteration because an earlier offsetObject may
                        // already have shifted the float.
                        currrentOffsetFromReferenceAreaH = flot.getCumulativeOffsetFromReferenceAreaH(stack);
                        int floatCumulativeOffsetFromReferenceAreaH = foFloat.getCumulativeOffsetFromReferenceAreaH(stack);
                        bool failed = false;

                        // CASE 3: The existing float is left and we are left (and thus
                        // the new float gets pushed to be immediately next to it).
                        //
                        if (foFloat.getOverlapsVertically(stack, flot)) {
                            if (!isEffectivelyRight && floatEffectivelyLeft) {

                                int hp = intrusion(rc, stack, foFloat, flot);

                                // it's okay to fit in the partition if the float is smaller than the partition; else
                                // move the float down
                                if (block.content_ipd - flot.allocation_ipd - hp - min_push >= 0) {
                                    flot.offsetObject(hp, 0);
                                }
                                else {
                                    failed = true;
                                }
                            }
                            else if (!isEffectivelyRight && floatEffectivelyRight) {
                                // CASE 4: The existing float is right and we are left; if we reach into it,
                                // the float is moved down.
                                if ((currrentOffsetFromReferenceAreaH + flot.allocation_ipd - floatCumulativeOffsetFromReferenceAreaH) > 0) {
                                    failed = true;
                                }
                            }
                            else if (isEffectivelyRight && floatEffectivelyLeft) {
                                //
                                // CASE 5: We are right and a left float is before us.  if the left float
                                // reaches into us, the float is moved down.
                                if ((floatCumulativeOffsetFromReferenceAreaH + foFloat.allocation_ipd - currrentOffsetFromReferenceAreaH) > 0) {
                                    failed = true;
                                }
                            }
                            else if (isEffectivelyRight && floatEffectivelyRight) {

                                int hp = intrusion(rc, stack, foFloat, flot);

                                // it's okay to fit in the partition if the float is smaller than the partition; else
                                // move the float down
                                if (block.content_ipd - flot.allocation_ipd - hp - min_push >= 0) {
                                    // Right floats are shifted toward the start edge, hence the
                                    // negative offset.
                                    flot.offsetObject(-hp, 0);
                                }
                                else {
                                    failed = true;
                                }
                            }

                            // we collectively end up here if we have to push the float down.
                            if (failed) {
                                // Places the float one unit below the conflicting float. Floats
                                // checked later compare against this new position.
                                flot.allocation_offset_top_edge = foFloat.allocation_offset_top_edge
                                    + foFloat.allocation_block_progression_dimension + 1;
                            }
                        }
                    }
                }
            }

            // do the layout for the layed-out float, now that it is placed properly.
            flot.positionChildBlocks(rc, fake, Int32.MaxValue, false, new Spacing(false), current_column_number_zerobased);

            // now that we're properly offset, we add the float to the referenced area
            // (after its own layout, so that its content does not avoid the float itself)
            ref_area.addFloatToReferenceArea(flot);

            // now restore the content-ipd context
            inline_vc_container.rollback();

            // The float ends up parented to ref_area rather than to the block that emitted it.
            flot.setParent(ref_area);
        }
    }
}
