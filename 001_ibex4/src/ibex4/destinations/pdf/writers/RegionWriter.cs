using ibex4.interfaces;
using ibex4.regions;

namespace ibex4.destinations.pdf.writers
{
    /// <summary>
    /// The spec (6.3.9 diagram figure 6-26) and figure 6-1 has an example of deliberately ending up with no background because the
    /// reference-area has already been cleared.
    /// </summary>
    class RegionWriter : IDCollector, IPDFWriter
    {
        public void write(WriterAdapter adapter, collections.AreaStack stack, collections.TransformationStack tstack,
            object obj, bool add_objects, constants.epass_type pass_type)
        {
            // Objects that are not regions are ignored, so this writer can be handed anything.
            if (!(obj is FORegion))
            {
                return;
            }

            FORegion region = (FORegion) obj;  //cast
            if (region == null)
            {
                return;
            }

            //id collecting: only writes to adapter when add_objects==true:
            collectIdsAndIndexKeys(adapter, stack, tstack, region, add_objects);

            // This allocation transform must stay pushed until the borders have been written. It
            // is popped last so the two pushes and two pops balance.
            Transform t = TransformationHelper.makeAllocationTransform(tstack, region);
            tstack.push(t);

            //we draw the background, then push the content transform, clip to the content, and write the content

            adapter.writeBackground(stack, tstack, region, true, add_objects);

            // Pushed after the background, so the background is drawn in allocation space and the
            // content is drawn in content space.
            tstack.push(TransformationHelper.makeContentTransform(tstack, region));
            ClippingHelper.startClipping(adapter, tstack, region, add_objects);

            // Write order is the before-float area, then the main area, then footnotes. All three
            // are inside the clip.
            if (region is FORegionBody)
            {
                //lazily created: only if non empty:
                WriterFactory.write(adapter, stack, tstack, ((FORegionBody) region).getBeforeFloatReferenceArea(),
                    add_objects, pass_type);
            }
            //the main reference area is written before the footnote reference area
            WriterFactory.write(adapter, stack, tstack, region.getMainReferenceArea(), add_objects, pass_type);


            //do we also have footnotes?
            if (region is FORegionBody)
            {
                FootnoteReferenceArea footnoteReferenceArea = ((FORegionBody) region).getFootnoteReferenceArea();

                //may be null; skip it then
                if (footnoteReferenceArea != null)
                {
                    WriterFactory.write(adapter, stack, tstack, footnoteReferenceArea, add_objects, pass_type);
                }
            }

            ClippingHelper.stopClipping(adapter, tstack, region, add_objects);
            // Pops the content transform after clipping stops, so the borders use the allocation
            // transform and lie outside the clip.
            tstack.pop();

            //! the most important part of this entire file. RegionBefore needs its border to be clipped. Take out the clip and you will see.
            //borders of the region allocation come next. These are NOT part of the content and so are not clipped to
            adapter.writeBorders(stack, tstack, region, add_objects);

            //allocation transform scope is done with:
            tstack.pop();
        }
    }
}
