/*
 * Writes an InlineContinuationMarker after collecting its ids and index keys. It removes the
 * start-side border unless the marker retains it, and sizes the marker to its matching end marker
 * or to the line end. It drops the end-side border when no end marker is on the line. Borders and
 * background are then drawn under a border transform at the marker's left edge.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.interfaces;
using ibex4.constants;
using System;
using ibex4.utils;

namespace ibex4.destinations.pdf.writers {
    class PDFInlineContinuationMarkerWriter : PDFInlineMarkerWriter, IPDFWriter {
        public virtual void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type) {
            if (!(obj is ibex4.formattingobjects.inline.InlineContinuationMarker))
                return;

            ibex4.formattingobjects.inline.InlineContinuationMarker inline_start_or_continuation_marker = (ibex4.formattingobjects.inline.InlineContinuationMarker)obj;

            collectIdsAndIndexKeys(adapter, stack, tstack, inline_start_or_continuation_marker, add_objects);
            
            if (!inline_start_or_continuation_marker.getRetainStartBorder()) {
                Borders borders = inline_start_or_continuation_marker.getBorders();

                if (borders != null) {
                    // width_left is cleared whatever the direction, and then so is the logical
                    // start side (width_end for right-to-left, width_start otherwise).
                    borders.width_left = 0;
                    if (inline_start_or_continuation_marker.getRTL())
                        borders.width_end = 0;
                    else
                        borders.width_start = 0;
                }
            }

            bool found = setWordWidthByFindingEndMarker(stack, inline_start_or_continuation_marker);
            if (!found) {
                if (!inline_start_or_continuation_marker.getRetainEndBorder()) {
                    Borders borders = inline_start_or_continuation_marker.getBorders();
                    if (borders != null) {
                        // The right border's width is taken off the allocation before it is
                        // zeroed; for example, allocation_ipd 50 with width_right 2 becomes 48.
                        inline_start_or_continuation_marker.allocation_ipd -= borders.width_right;
                        borders.width_right = 0;
                        if (inline_start_or_continuation_marker.getRTL())
                            borders.width_start = 0;
                        else
                            borders.width_end = 0;
                    }
                }
            }
                       
            Transform transform = TransformationHelper.makeBorderTransform(tstack, inline_start_or_continuation_marker, inline_start_or_continuation_marker.allocation_offset_left_edge, 0);
            transform.transformed_object = inline_start_or_continuation_marker;
            // The pushed transform is popped right after the write, leaving the stack as it was.
            tstack.push(transform);
            
            writeBordersAndBackground(adapter, stack, tstack, inline_start_or_continuation_marker, add_objects);
            
            tstack.pop();
        }

    }
}
