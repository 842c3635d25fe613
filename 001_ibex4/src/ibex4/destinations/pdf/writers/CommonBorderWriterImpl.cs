/*
 * Static helpers that turn an area's borders, backgrounds, a guide line across its allocation
 * width or a line at its content bottom into PDF primitives. Each helper obtains a segment wrapper
 * or image list from the adapter's rendering context, lets the area or a
 * BorderCreator_HorizontalLine fill it, and copies the area's z_index onto every produced segment
 * so they layer with their owner. The filled wrapper is then handed to WriterFactory.write within
 * the same call. writeBackground also pushes a border-offset transform around that write and can
 * bracket background images with a clipping-rectangle push and pop.
 */
using System;
using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.creators;

namespace ibex4.destinations.pdf.writers
{
	internal class CommonBorderWriterImpl
	{

        /// <summary>
        /// Private constructor: the class only exposes static methods.
        /// </summary>
        private CommonBorderWriterImpl() { }

        /// <summary>
        /// Silently does nothing for null input or objects that cannot report borders; add_objects
        /// is passed through unchanged to the writer.
        /// </summary>
        public static void writeBorders(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects)
        {
            if (obj == null)
                return;

            if (! (obj is AnObjectWithBorders))
                return;

            AnObjectWithBorders _obj = (AnObjectWithBorders)obj;

            RenderingContext rc = adapter.getRC();
            SegmentListWrapper wrapper = rc.getBlockToHoldBordersCleared();
            // The area appends its border segments into the context-supplied wrapper; nothing is
            // written when it adds none.
            _obj.getBordersOnly(rc,stack,wrapper);

            if (! SegmentListWrapper.empty(wrapper))
            {
                // Z-index copying only happens when the source carries attributes; otherwise
                // segments keep whatever z_index they were created with.
                if (obj is ObjectWithAttributes)
                {
                    ObjectWithAttributes orig = (ObjectWithAttributes)obj;
                    foreach (Object o in wrapper.getSegments())
                    {
                        if (o is ObjectWithAttributes)
                        {
                            ObjectWithAttributes worig = (ObjectWithAttributes)o;
                            worig.z_index = orig.z_index;
                        }
                    }
                }
                WriterFactory.write(adapter, stack, tstack, wrapper,add_objects,epass_type.normal);
            }

        }


        /// <summary>
        /// Emits a single zero-height line running from x = 0 to the object's allocation_ipd at y =
        /// 0, in a fixed colour, through the same wrapper and writer path as borders.
        /// </summary>
        public static void writeHorizontalLine(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, ObjectWithAttributes obj, bool add_objects)
        {
            RenderingContext rc = adapter.getRC();
            SegmentListWrapper wrapper = rc.getBlockToHoldBordersCleared();

            BorderCreator_HorizontalLine bcopennarrow2 = new BorderCreator_HorizontalLine(rc, null, wrapper);
            // All inner corners equal the outer ones, giving a degenerate box that drawLine
            // renders as one straight line.
            Corners corners7 = new Corners();
            corners7.outer_left = 0;
            corners7.outer_right = obj.allocation_ipd;
            corners7.outer_top = 0;
            corners7.outer_bottom = 0;
            corners7.inner_top = corners7.outer_top;
            corners7.inner_bottom = corners7.outer_bottom;
            corners7.inner_left = corners7.outer_left;
            corners7.inner_right = corners7.outer_right;
            bcopennarrow2.drawLine(rc, corners7, new FOColour("#FF0000", false), 0);

            if (!SegmentListWrapper.empty(wrapper))
            {
                if (obj != null)
                {
                    ObjectWithAttributes orig = obj;
                    foreach (Object o in wrapper.getSegments())
                    {
                        if (o is ObjectWithAttributes)
                        {
                            ObjectWithAttributes worig = (ObjectWithAttributes)o;
                            worig.z_index = orig.z_index;
                        }
                    }
                }
                WriterFactory.write(adapter, stack, tstack, wrapper, add_objects, epass_type.normal);
            }
        }


        /// <summary>
        /// Draws a line across the content width at the bottom of the content area, with the y-axis
        /// running negative downward.
        /// </summary>
        public static void WriteContentRectangle(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, ObjectWithAttributes obj, bool add_objects)
        {
            RenderingContext rc = adapter.getRC();
            SegmentListWrapper wrapper = rc.getBlockToHoldBordersCleared();

            BorderCreator_HorizontalLine bcopennarrow2 = new BorderCreator_HorizontalLine(rc, null, wrapper);
            Corners corners7 = new Corners();

            // Falls back to the allocation height when the content height is zero; e.g. content 0
            // and allocation 12000 give cbpd = 12000, so the line sits at y = -12000.
            int cbpd = (obj.content_block_progression_dimension != 0) ? obj.content_block_progression_dimension : obj.allocation_block_progression_dimension;
           
            corners7.outer_left = 0;
            corners7.outer_right = obj.content_ipd;
            corners7.outer_top = 0;
            corners7.outer_bottom = 0;
            corners7.inner_top = corners7.outer_top;
            corners7.inner_bottom = corners7.outer_bottom;
            corners7.inner_left = corners7.outer_left;
            corners7.inner_right = corners7.outer_right;

            corners7.outer_left = 0;
            corners7.outer_right = obj.content_ipd;
            // Top and bottom both at -cbpd makes the line horizontal at the content bottom,
            // spanning 0 to content_ipd.
            corners7.outer_top = -cbpd;
            corners7.outer_bottom = -cbpd;
            corners7.inner_top = corners7.outer_top;
            corners7.inner_bottom = corners7.outer_bottom;
            corners7.inner_left = corners7.outer_left;
            corners7.inner_right = corners7.outer_right;
            bcopennarrow2.drawLine(rc, corners7, new FOColour("#aaaaff", false), 0);


            corners7.outer_left = 0;
            corners7.outer_right = 1;
            corners7.outer_top = 0;
            corners7.outer_bottom = -cbpd;
            corners7.inner_top = corners7.outer_top;
            corners7.inner_bottom = corners7.outer_bottom;
            corners7.inner_left = corners7.outer_left;
            corners7.inner_right = corners7.outer_right;

            // Unlike the other helpers this copies z_index and writes even when the wrapper is
            // empty.
            foreach (Object o in wrapper.getSegments())
            {
                if (o is ObjectWithAttributes)
                {
                    ObjectWithAttributes woa = (ObjectWithAttributes)o;
                    woa.z_index = obj.z_index;
                }
            }
            WriterFactory.write(adapter, stack, tstack, wrapper, add_objects, epass_type.normal);
        }



        /// <summary>
        /// Writes an area's background fills, then its background images, optionally clipped to the
        /// content rectangle. Fills and images come back separately: fills as segments in the
        /// wrapper and images as entries in the backings list.
        /// </summary>
        public static void writeBackground(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object object_to_write, bool clip_background_images, bool add_objects)
        {
            if (object_to_write == null)
                return;

            if (! (object_to_write is AnObjectWithBorders))
                return;

            AnObjectWithBorders that = (AnObjectWithBorders)object_to_write;

            RenderingContext rc = adapter.getRC();

            ExtendedList<Object> backings = rc.getImageListCleared();
            SegmentListWrapper wrapper = rc.getBlockToHoldBackgroundsCleared();

            that.getBackgroundOnly(rc,tstack,wrapper,backings);

            // The transform offsets drawing by the border start and before widths so backgrounds
            // start inside the border; transformed_object records which area it belongs to.
            Transform t2 = TransformationHelper.makeBorderTransform(tstack, (ObjectWithAttributes)object_to_write, that.getBorderStartWidth(), that.getBorderBeforeWidth());

            t2.transformed_object = (ObjectWithAttributes)that;


            if (!SegmentListWrapper.empty(wrapper))
			{
                if (object_to_write is ObjectWithAttributes)
                {
                    ObjectWithAttributes orig = (ObjectWithAttributes) object_to_write;
                    foreach (Object o in wrapper.getSegments())
                    {
                        if (o is ObjectWithAttributes)
                        {
                            ObjectWithAttributes worig = (ObjectWithAttributes)o;
                            worig.z_index = orig.z_index;
                        }
                    }
                }
                // Push and pop bracket only the fill write, so the transform stack is left as it
                // was for the caller and for the image pass below.
                tstack.push(t2);
                WriterFactory.write(adapter, stack, tstack, wrapper, add_objects, epass_type.normal);
                tstack.pop();
            }

            if (! ExtendedList<Object>.empty(backings))
			{
                // Clip box is the content rectangle: content offsets for origin, content_ipd for
                // width and the content height, or allocation height when that is zero.
                if (clip_background_images)
                {
                    ObjectWithAttributes peeked0 = (ObjectWithAttributes)object_to_write;

                    int cbpd = peeked0.content_block_progression_dimension;
                    if (cbpd == 0)
                    {
                        cbpd = peeked0.allocation_block_progression_dimension;
                    }

                    PDFClippingRectPush push = new PDFClippingRectPush(
                        peeked0.content_offset_left_edge,
                        peeked0.content_offset_top_edge,
                        peeked0.content_ipd,
                        cbpd,
                        false);
                    // The push is placed under the current top transform and must precede the
                    // images so they are confined to the box.
                    adapter.addObject(tstack.peek(), push, peeked0.z_index, add_objects);
                }

                if (object_to_write is ObjectWithAttributes)
                {
                    ObjectWithAttributes orig = (ObjectWithAttributes)object_to_write;
                    foreach (Object o in backings)
                    {
                        if (o != null)
                        {
                            if (o is ObjectWithAttributes)
                            {
                                ObjectWithAttributes worig = (ObjectWithAttributes)o;
                                worig.z_index = orig.z_index;
                            }
						}
                    }
                }

                // Images are placed with their own transform and z-index, not tstack's; list
                // entries that are not AbstractImageInvocation are skipped.
                foreach (Object o in backings)
                {
                    if (o is AbstractImageInvocation)
                    {
                        AbstractImageInvocation iinv = (AbstractImageInvocation)o;
                        adapter.addObject(iinv.getTransform(), iinv, iinv.getZIndex(),add_objects);
                    }
                }

                // Closes the clip opened above so later drawing on the page is not confined; its
                // z-index comes from the area stack's top rather than from object_to_write.
                if (clip_background_images)
                {
                    ObjectWithAttributes peeked1 = stack.peek();
                    PDFClippingRectPop pop = new PDFClippingRectPop();
                    adapter.addObject(pop, peeked1.z_index, add_objects);
                }
            }
        }

    }

}
