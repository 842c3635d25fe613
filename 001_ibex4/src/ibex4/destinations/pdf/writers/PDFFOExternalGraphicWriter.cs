/*
 * Writes an external-graphic inline to PDF in this order: ids and index keys, background, the
 * image, then borders. write pushes an allocation transform, a content transform, an offset
 * placing the image in the content box, and a final downward shift. It pops them in reverse, so
 * the border pass runs under the allocation transform alone. The image goes to writeVectorImage or
 * writeBitmapImage by type; both build an invocation with the layout pass's scaled size and
 * optional clipping and hand it to AbstactImageInvocationWriter.
 */
using epass_type = ibex4.constants.epass_type;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.utils;
using ibex4.xml;
using System;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.destinations.pdf.writers {
    internal class PDFFOExternalGraphicWriter : WordWithBorderWriter {
        /// <summary>
        /// Borders are drawn at the word's allocation offsets, and the pushed transform is popped
        /// again so the stack is left as found.
        /// </summary>
        protected override void writeTransformedBorders(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects) {
            tstack.push(TransformationHelper.makeTransform(tstack,word,word.allocation_offset_left_edge, word.allocation_offset_top_edge));
            writeBordersOnly(adapter,stack,tstack,word,add_objects);
            tstack.pop();
        }

        public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type) {
            if (obj==null) return;
            FOExternalGraphic e = (FOExternalGraphic)obj;
            RenderingContext rc = adapter.getRC();
            collectIdsAndIndexKeys(adapter,stack,tstack,e,add_objects);

            tstack.push(TransformationHelper.makeAllocationTransform(tstack,e));
            // Background is written under the allocation transform only, before the content
            // transform is pushed.
            writeBackgroundOnlyNoTransforms(adapter,stack,tstack,e,add_objects);
            tstack.push(TransformationHelper.makeContentTransform(tstack,e));

            // Block space the scaled image leaves unfilled, clamped at 0. For example, a content
            // bpd of 20000 and a scaled height of 15000 give 5000, moving the image by -5000 plus
            // its before-edge offset; an image taller than the box gives 0.
            int pd = e.content_block_progression_dimension - e.getScaledHeight();
            pd = Math.Max(0,pd);
            tstack.push(TransformationHelper.makeTransform(tstack,e,e.image_offset_start_edge, -pd+e.image_offset_before_edge));

            Transform fo_perspective = new Transform(tstack.peek());
            Transform moved_from_image_corner_to_allocation_corner = new Transform(0,0,0);
            fo_perspective.multiply(moved_from_image_corner_to_allocation_corner);
            // Taken from the transform at the image corner and stored on the graphic before
            // appendToHyperlink runs.
            e.setLinkPlacementTransform(fo_perspective);

            appendToHyperlink(adapter,e);

            // Shifts by the full content bpd before drawing; this and the two transforms above are
            // the three popped right after the image.
            tstack.push(TransformationHelper.makeTransform(tstack,e,0,e.content_block_progression_dimension));
            LogicalImage logical_image = e.getImage();
            if (logical_image!=null) {
                if (logical_image is VectorImage) {
                    writeVectorImage(adapter,stack,tstack,e,(VectorImage)logical_image,add_objects);
                } else {
                    writeBitmapImage(adapter,stack,tstack,e,logical_image,add_objects);
                }
            }
            tstack.pop();
            tstack.pop();
            tstack.pop();

            // Borders come after the image in the content stream, with only the allocation
            // transform left on the stack.
            writeBordersOnly(adapter,stack,tstack,e,add_objects);
            tstack.pop();
        }

        private void writeVectorImage(WriterAdapter adapter, AreaStack stack, TransformationStack tstack
            , FOExternalGraphic word, VectorImage vector_image, bool add_objects) {
            // A vector image with zero width or height is skipped without output.
            if (vector_image.getWidthMps()==0 || vector_image.getHeightMps()==0) return;
            RenderingContext rc = adapter.getRC();

            ibex4.utils.ClipRect clip_area = null;
            // With overflow hidden the image is clipped to the content box, content ipd by content
            // bpd; otherwise clip_area stays null.
            if ("hidden".Equals(word.get(Ids.OVERFLOW).getString(word))) {
                clip_area = new ClipRect();
                clip_area.inline_progression_dimension = word.content_ipd;
                clip_area.block_progression_dimension = word.content_block_progression_dimension;
            }
            PDFTransparencyGroupXObject tg = AbstactImageInvocationWriter.createXObjectAndMaybeTransparencyGroup(rc,vector_image);
            Name image_name = AbstactImageInvocationWriter.getImageNamePointer(vector_image,tg);
            VectorImageInvocation vii = new VectorImageInvocation(vector_image,image_name,tg,word.z_index,false);
            float raw_to_scaled_ratio_x = 0f;
            float raw_to_scaled_ratio_y = 0f;
            int scaled_w = word.getImageWidthScaled();
            int scaled_h = word.getImageHeightScaled();
            int raw_w = word.getImageWidthUnscaled();
            int raw_h = word.getImageHeightUnscaled();
            // Ratios stay 0 when the raw size is 0, avoiding a divide by zero; e.g. scaled 50000
            // over raw 100000 gives 0.5.
            if (raw_w!=0) raw_to_scaled_ratio_x = scaled_w/(float)raw_w;
            if (raw_h!=0) raw_to_scaled_ratio_y = scaled_h/(float)raw_h;

            // must account for rounding, so we'll store the scaled values we created on the layout pass and use them on the write pass
            vii.setRawToScaledRatioWidth(raw_to_scaled_ratio_x).setRawToScaledRatioHeight(raw_to_scaled_ratio_y).setScaledWidth(scaled_w).setScaledHeight(scaled_h);
            vii.setClippingArea(clip_area);

            AbstactImageInvocationWriter.addImageWithTransform(adapter,tstack,vii,word,add_objects);
        }

        private void writeBitmapImage(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, FOExternalGraphic word, LogicalImage logical_image, bool add_objects) {
            // Same zero-size return and overflow clipping as writeVectorImage, but a bitmap
            // invocation takes only the scaled size, without ratios.
            if (logical_image.getWidthMps()==0 || logical_image.getHeightMps()==0) return;
            RenderingContext rc = adapter.getRC();

            ibex4.utils.ClipRect clip_area = null;
            if ("hidden".Equals(word.get(Ids.OVERFLOW).getString(word))) {
                clip_area = new ClipRect();
                clip_area.inline_progression_dimension = word.content_ipd;
                clip_area.block_progression_dimension = word.content_block_progression_dimension;
            }

            PDFTransparencyGroupXObject tg = AbstactImageInvocationWriter.createXObjectAndMaybeTransparencyGroup(rc,logical_image);
            Name image_name = AbstactImageInvocationWriter.getImageNamePointer(logical_image,tg);
            BitmapInvocation bmi = new BitmapInvocation(logical_image,image_name,tg,word.z_index,false);

            // must account for rounding, so we'll store the scaled values we created on the layout pass and use them on the write pass
            bmi.setScaledWidth(word.getImageWidthScaled()).setScaledHeight(word.getImageHeightScaled());
            bmi.setClippingArea(clip_area);

            AbstactImageInvocationWriter.addImageWithTransform(adapter,tstack,bmi,word,add_objects);
        }
    }
}
