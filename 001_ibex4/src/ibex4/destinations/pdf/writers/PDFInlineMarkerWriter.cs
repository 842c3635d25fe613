/*
 * Shared logic for the inline start and continuation marker writers.
 * setWordWidthByFindingEndMarker sizes a marker to reach its matching end marker on the current
 * line, or the line end, and clears start- and end-side border styles. writeBordersAndBackground
 * then adjusts the marker's vertical geometry and draws background and borders, temporarily
 * widening start markers to their extended width.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.utils;

namespace ibex4.destinations.pdf.writers
{
    abstract class PDFInlineMarkerWriter : IDCollector
    {
        protected void writeBordersAndBackground(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
        {

            // A marker with zero height takes its parent's block-progression dimension, if it has
            // a parent.
            if (word.allocation_block_progression_dimension == 0)
            {
                ObjectWithAttributes parent = word.getParent();
                if (parent != null)
                {
                    word.allocation_block_progression_dimension = parent.allocation_block_progression_dimension;
                }
            }
            // These changes stay on the word, so each call shifts the top edge and grows the
            // height again. For example, top 10, half_leading 2, baseline_shift 0 and padding_top
            // 3 give 8 after the subtractions and 11 once the padding is added back.
            word.allocation_offset_top_edge -= word.half_leading;
            word.allocation_offset_top_edge -= word.baseline_shift;
            tstack.push(TransformationHelper.makeTransform(tstack, word, 0, -word.padding_top));
            word.allocation_offset_top_edge += word.padding_top;

            word.allocation_block_progression_dimension += word.padding_top;
            word.allocation_block_progression_dimension += word.padding_bottom;



            FOLine line = stack.getLine();

            if (line != null)
            {
                if (word.allocation_block_progression_dimension < line.allocation_block_progression_dimension)
                {
                    word.allocation_block_progression_dimension += line.allocation_block_progression_dimension - word.allocation_block_progression_dimension;
                }
                // Background is drawn only for left-to-right lines, while the borders below are
                // drawn whatever the direction and even without a line.
                if (!line.getRTL())
                {
                    int old_marker_ipd = word.allocation_ipd;

                    // Start markers draw with their extended width and then get their own width
                    // back, so later code still sees the original allocation_ipd.
                    if (word is InlineStartMarker)
                        word.allocation_ipd = ((InlineStartMarker)word).start_marker_extended_allocation_ipd;

                    adapter.writeBackground(stack, tstack, word, true, add_objects);

                    if (word is InlineStartMarker)
                        word.allocation_ipd = old_marker_ipd;

                }

            }

            int _allocation_ipd = word.allocation_ipd;

            if (word is InlineStartMarker)
                word.allocation_ipd = ((InlineStartMarker)word).start_marker_extended_allocation_ipd;

            adapter.writeBorders(stack, tstack, word, add_objects);


            if (word is InlineStartMarker)
                word.allocation_ipd = _allocation_ipd;
            tstack.pop();
        }
        protected bool setWordWidthByFindingEndMarker(AreaStack stack, InlineMarker inline_start_or_continuation_marker)
        {
            // Returns false with nothing changed when there is no current line.
            bool found = false;
            FOLine line = stack.getLine();
            if (line == null)
                return found;

            long parentInlineId = inline_start_or_continuation_marker.getParentInlineId();
            foreach (InlineLevelNode inode in line)
            {
                if (inode is InlineEndMarker)
                {
                    InlineEndMarker iem = (InlineEndMarker)inode;
                    if (iem.getParentInlineId() == parentInlineId)
                    {
                        // The first end marker with the same parent inline id wins. For example,
                        // marker left edge 100, end marker left edge 250 and border-and-padding
                        // end 4 give an extended width of 154.
                        inline_start_or_continuation_marker.start_marker_extended_allocation_ipd = iem.allocation_offset_left_edge + inline_start_or_continuation_marker.getBorderAndPaddingEnd() - inline_start_or_continuation_marker.allocation_offset_left_edge;
                        found = true;
                        break;
                    }
                }
            }

            if (!found)
            {
                // With no match the marker runs to the line end; for example, line width 400, left
                // edge 100 and border-and-padding end 4 give 304.
                inline_start_or_continuation_marker.start_marker_extended_allocation_ipd = (line.allocation_ipd - inline_start_or_continuation_marker.allocation_offset_left_edge) + inline_start_or_continuation_marker.getBorderAndPaddingEnd();
            }


            inline_start_or_continuation_marker.content_ipd = inline_start_or_continuation_marker.start_marker_extended_allocation_ipd;

            FOInline outer_inline = inline_start_or_continuation_marker.getContainingInlineOrNull();

            // Border styles change only inside an outer inline. The start side is right for
            // right-to-left and left otherwise, and the end side is the opposite.
            if (outer_inline != null)
            {
                if (!inline_start_or_continuation_marker.getRetainStartBorder())
                {
                    if (inline_start_or_continuation_marker.getRTL())
                        inline_start_or_continuation_marker.setBorder(border_side.right, border_style.none);
                    else
                        inline_start_or_continuation_marker.setBorder(border_side.left, border_style.none);

                }

                if (!found)
                {
                    if (!inline_start_or_continuation_marker.getRetainEndBorder())
                    {
                        if (inline_start_or_continuation_marker.getRTL())
                            inline_start_or_continuation_marker.setBorder(border_side.left, border_style.none);
                        else
                            inline_start_or_continuation_marker.setBorder(border_side.right, border_style.none);

                    }
                }
            }

            return found;

        }

    }
}
