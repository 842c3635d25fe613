using ibex4.collections;
using System.Diagnostics.CodeAnalysis;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.layout {
    /// <summary>
    /// A form of the Placer Template Pattern - where
    /// InlineFloatAnchorPlacer is the concrete class
    /// </summary>
    class InlineFloatAnchorPlacer : AbstractInlinePlacer {

        public InlineFloatAnchorPlacer() : base(Behaviours.floatanchor) {
        }

        /// <summary>
        /// Thin wrapper around the rendering context's FloatHelper.
        /// </summary>
        private void placeFloat(RenderingContext rc, AreaStack stack,
                                                  ObjectWithAttributes ref_area,
                                                    FOBlock block,
                                                   FOFloatBase flot,
                                                   int inferred_float_width, int current_column_number_zerobased) {

            FloatHelper float_helper = rc.getFloatHelper();
            float_helper.placeFloat(rc,
                                    stack,
                                    ref_area,
                                    block,
                                    flot,
                                    inferred_float_width,
                                    current_column_number_zerobased);

        }

        public override InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack,
                            Spacing spacing, BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node, int current_column_number_zerobased) {

            FOFloatAnchor_InlineLevel anchor = (FOFloatAnchor_InlineLevel)node;

            FOBlock ibex_block_parent = stack.getBlockNotWrapper();
            ObjectWithAttributes ref_area = stack.getReferenceArea();
                        
            FOFloatBase flot = null;
            FOLine line = ibex_block_parent.getActiveLine();

            InlineLevelNode placedAnchor = null;
                        
            flot = anchor.getFloat();
            bool floatIsRight = flot.getIsEffectivelyRight(rc);
            bool floatIsLeft = flot.getIsEffectivelyLeft(rc);


            /* We have to do this here in the meantime, and we need to save the results so
             * that we won't have to continually remeasure wherever we need to measure the
             * float.*/

            int inferred_float_width = WidthHelper.inferFloatWidth(rc, ref_area, flot);
            /* the above is a semi-decent estimate of the float-width, given that there is
             * limited information about the width of the imagery that will be present within
             * it. */
            anchor.setIsPlaced(false);

            // Either no line is active yet, or the float is neither left nor right. A sided float
            // is placed before its anchor, and the line's encroachments are left untouched.
            if (line==null || !(floatIsLeft || floatIsRight)) {
                /* We have not placed anything yet. */
                if (floatIsLeft || floatIsRight) {
                    placeFloat(rc, stack, ref_area, ibex_block_parent, flot,
                                   inferred_float_width, current_column_number_zerobased);
                }
                placedAnchor = placeAnchor( rc, stack, spacing, ibex_block_parent, anchor, current_column_number_zerobased);
            }
            else {

                /*
                 * This is the current logical MPS candidate for content_ipd.
                 */
                int sum_of_words = line.GetSumOfWords();

                /*
                 * This is the current line's content_ipd.
                 */
                int c_ipd = line.content_ipd;

                /* there's an anchor, but the line isn't empty */
                if (c_ipd - sum_of_words - inferred_float_width >= 0) {
                    /* there's room on the line being passed -
                     * for a float with the infered_float_width
                     * though - but there could be residual encroachments
                     * already there. */
                    if (floatIsLeft && line.start_encroachment > 0) {
                        /* forget it, there's already a left float there */
                        placedAnchor = placeAnchor(rc, stack, spacing, ibex_block_parent, anchor, current_column_number_zerobased);
                        placeFloat(rc, stack, ref_area, ibex_block_parent, flot,
                                   inferred_float_width, current_column_number_zerobased);

                        // A second left float adds its actual allocation_ipd to the start
                        // encroachment already there. The line's content_ipd is not recalculated
                        // on this path.
                        line.start_encroachment += flot.allocation_ipd;

                    } else if (floatIsRight && line.end_encroachment > 0) {
                        /* forget it, there's already a right float there */
                        placedAnchor = placeAnchor(rc, stack, spacing, ibex_block_parent, anchor, current_column_number_zerobased);
                        placeFloat(rc, stack, ref_area, ibex_block_parent, flot,
                                   inferred_float_width, current_column_number_zerobased);
                    } else {
                        /* there is no encroachment yet, since
                         * no floats on the line, so we can
                         * proceed with placing left or right
                         * floats on the line.*/
                        placeFloat(rc, stack, ref_area, ibex_block_parent, flot,
                                   inferred_float_width, current_column_number_zerobased);
                        /* remember the left or right floats can't coexist on the same line,
                             * so it's an either / or case. */
                        if (floatIsLeft) {
                            // Reached only when c_ipd - sum_of_words - inferred_float_width >= 0,
                            // and exactly zero counts as a fit. For example, a 20000 line with
                            // 12000 of words and a 6000 float leaves 2000, so 6000 is taken from
                            // the start.
                            line.start_encroachment = inferred_float_width;
                            line.RecalcContentIPD();
                        } else if (floatIsRight) {
                            line.end_encroachment = inferred_float_width;

                            line.RecalcContentIPD();
                        }
                        // Here the anchor is placed after the encroachment is set and content_ipd
                        // is recalculated. In the two branches above, the anchor is placed before
                        // the float.
                        placedAnchor = placeAnchor(rc, stack, spacing, ibex_block_parent, anchor, current_column_number_zerobased);
                    }
                } else {
                    placedAnchor = placeAnchor(rc, stack, spacing, ibex_block_parent, anchor, current_column_number_zerobased);

                    /* the float doesn't fit on the line we sent it. */
                    placeFloat(rc, stack, ref_area, ibex_block_parent, flot,
                                   inferred_float_width, current_column_number_zerobased);

                    /* check for line height being smaller than the float height, and
                     * move the float's ccet to min line_height */
                    LineHeightProperty lhProp =
                        (LineHeightProperty)line.get(PropertyConstants.LINE_HEIGHT);
                    // The float must not start above the bottom of the line, where the bottom is
                    // the line's top plus its optimum line-height. For example, a line at 50000
                    // with height 12000 ends at 62000, so a float at 55000 is moved down by 7000.
                    int line_height = lhProp.get(Ids.OPTIMUM).getMps(line);
                    int line_ccet = line.getCumulativeOffsetFromReferenceAreaV(null) +
                                               line_height;
                    int float_ccet = flot.getCumulativeOffsetFromReferenceAreaV(null);
                    if (float_ccet<line_ccet) {
                        // Floats are only moved down, never up.
                        flot.offsetObject(0, line_ccet - float_ccet);
                    }

                    return placedAnchor;
                }
            }
            return placedAnchor;
        }

        private InlineLevelNode placeAnchor(RenderingContext rc, AreaStack stack, Spacing spacing, FOBlock block,
                            FOFloatAnchor_InlineLevel anchor,
                            int current_column_number_zerobased) {
            InlineLevelNode result = placeOneWord(rc, stack, block, anchor, current_column_number_zerobased);

            // Every path through placeNormally ends here, so the false set before branching always
            // ends up true.
            anchor.setIsPlaced(true);
            return result;
        }
    }
}
