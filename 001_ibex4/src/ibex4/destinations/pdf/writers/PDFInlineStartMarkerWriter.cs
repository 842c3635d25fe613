/*
 * Writes an InlineStartMarker: its ids and index keys are collected, it is sized to its end marker
 * or the line end, and its borders and background are drawn under a border transform at its left
 * edge. Unlike the continuation writer, this writer never clears the start-side border widths.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.interfaces;
using ibex4.utils;
using ibex4.constants;
using System;

namespace ibex4.destinations.pdf.writers
{
    class PDFInlineStartMarkerWriter : PDFInlineMarkerWriter, IPDFWriter
    {
        public virtual void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type)
        {
            if (!(obj is ibex4.formattingobjects.inline.InlineStartMarker))
                return;

            ibex4.formattingobjects.inline.InlineStartMarker inline_start_or_continuation_marker = (ibex4.formattingobjects.inline.InlineStartMarker)obj;

            collectIdsAndIndexKeys(adapter, stack, tstack, inline_start_or_continuation_marker, add_objects);

            bool found = setWordWidthByFindingEndMarker(stack, inline_start_or_continuation_marker);
            if (!found)
            {
                // When no end marker is on the line and the end border is not retained, the right
                // border's width comes off allocation_ipd before being zeroed. For example, 60
                // with width_right 3 becomes 57.
                if (!inline_start_or_continuation_marker.getRetainEndBorder())
                {
                    Borders borders = inline_start_or_continuation_marker.getBorders();

                    if (borders != null)
                    {
                        inline_start_or_continuation_marker.allocation_ipd -= borders.width_right;
                        borders.width_right = 0;
                    }
                }
            }
            

            Transform transform = TransformationHelper.makeBorderTransform(tstack, inline_start_or_continuation_marker, inline_start_or_continuation_marker.allocation_offset_left_edge, 0);
            transform.transformed_object = inline_start_or_continuation_marker;
            tstack.push(transform);

            writeBordersAndBackground(adapter, stack, tstack, inline_start_or_continuation_marker, add_objects);

            tstack.pop();
        }
    }
}
