using ibex4.logical;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;
using ibex4.visitors;

namespace ibex4.layout {
    class InlineContainerPlacer : AbstractInlinePlacer {

        public InlineContainerPlacer()
            : base(Behaviours.inline_container) {
        }

        /// <summary>
        /// Places the inline container by positioning its children.
        /// </summary>
        public override InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack, Spacing spacing, BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node,  int current_column_number_zerobased) {
            // Always returns null; all placement happens inside positionChildren.
            positionChildren(rc, stack, spacing, node, current_column_number_zerobased);
            return null;
        }

        /// <summary>
        /// pre-analyzes (in lieu of layout manager) before placing elements in container
        /// </summary>
        public override void positionChildren(RenderingContext rc, AreaStack stack, Spacing spacing, BlockOrInlineLevelNode node, int current_column_number_zerobased) {
            FOInlineContainer foInlineContainer = (FOInlineContainer)node;
            int inline_progression_dimension_signed = 0;
            if (foInlineContainer.GetHasProperty(PropertyConstants.INLINE_PROGRESSION_DIMENSION)) {
                /* does the block container have a containing-block width? */
                int in_ipd = foInlineContainer.getOpt(PropertyConstants.INLINE_PROGRESSION_DIMENSION);
                // Only a positive explicit inline-progression-dimension is honoured. Zero or a
                // negative value falls through to the estimate below.
                if (in_ipd > 0) {
                    /* if the inlinecontainer has an inline-progression-dimension value, we'll go ahead
                     * and honor that. */
                    inline_progression_dimension_signed = in_ipd;
                }
            }

            bool direction_is_rtl = false;
            int progression_override_v_signed = int.MaxValue;
            FOBlock block = foInlineContainer.getBlockLevelAspect();
            if (block != null) {
                if (inline_progression_dimension_signed == 0) {

                    if (foInlineContainer.getParent() != null) {
                        int container_ipd = foInlineContainer.getParent().content_ipd;

                        /* push block level aspect onto the stack (temporarily) in order
                         * to collect the children. */
                        stack.push(block);

                        // This is a trial pass used only to measure the children. The block is
                        // reset first so earlier content is not counted, and it is reset again
                        // before the real pass further down.
                        block.clearFormattedElements();
                        block.cumulative_block_progression_dimension = 0;
                        ChildPlacer.placeChildren(
                                rc, stack, progression_override_v_signed, direction_is_rtl,
                                spacing, block, block, current_column_number_zerobased);

                        // The pop must balance the push, because placeOneWord below reads the
                        // enclosing block from the stack.
                        stack.pop();

                        /* With an empty (auto) inline-progression-dimension, we'll want to
                         * take a wild stab at a value that is about where we think the
                         * inline container will end up being set at.
                         */
                        ibex4.utils.columnwidthcalcs.AutoData ad = block.getCalculateAutoData(rc, 0);
                        int all_words_mps = ad.all_words_mps;

                        /* now if there's a width specified, we'll need to make that
                         * a minimum requirement. */
                        FindSpecifiedWidthVisitor visitor = new FindSpecifiedWidthVisitor(rc);
                        foInlineContainer.accept(visitor);
                        int min_width = visitor.getMinWidth();
                        // If min_width is 5000 and all_words_mps is 3000, the result is 5000. If
                        // min_width is 0, all_words_mps is 10000 and container_ipd is 20000, the
                        // result is 13000. If all_words_mps is 25000, the result is 20000. The 1.3
                        // factor can go past container_ipd: 18000 gives 23400.
                        if (all_words_mps < min_width) {
                            inline_progression_dimension_signed = min_width;
                        } else if (all_words_mps < container_ipd) {
                            inline_progression_dimension_signed = (int)(all_words_mps * 1.3);
                        } else {
                            inline_progression_dimension_signed = container_ipd;
                        }

                    }
                }
            }
            // Stays 0 when there is no positive explicit value and either the block-level aspect
            // or the parent is missing.
            foInlineContainer.content_ipd = inline_progression_dimension_signed;
            foInlineContainer.allocation_ipd = foInlineContainer.content_ipd;
            // allocation_ipd is content plus the container's border and padding, plus the block's
            // own border and padding when a block exists. For example, 10000 + 1000 + 400 = 11400.
            foInlineContainer.allocation_ipd += foInlineContainer.getBorderAndPaddingInline();

            if (block != null) {
                block.calcTraits().calcBackgroundTraits();
                foInlineContainer.allocation_ipd += block.getBorderAndPaddingInline();
            }

            FOBlock blkFormatter = stack.getBlockNotWrapper();
            // The container goes on the line as a single word, so allocation_ipd must be final
            // before this call.
            placeOneWord(rc, stack, blkFormatter, foInlineContainer, current_column_number_zerobased);

            // The block takes its area fields from the container after the container has been
            // positioned. Its content is then offset inside its own border and padding.
            block.setAreaFieldsAndColorsFrom(foInlineContainer, true, false);
            block.content_offset_top_edge = block.getBorderAndPaddingBefore();
            block.content_offset_left_edge = block.getBorderAndPaddingStart();

            /* now lay the children into the inline. */

            stack.push(block);

            block.clearFormattedElements();

            block.cumulative_block_progression_dimension = 0;

            // Real pass: the children are laid out again at the settled width, replacing the trial
            // results.
            ChildPlacer.placeChildren(
                    rc, stack, progression_override_v_signed, direction_is_rtl,
                    spacing, block, block, current_column_number_zerobased);
            stack.pop();
        }
    }
}
