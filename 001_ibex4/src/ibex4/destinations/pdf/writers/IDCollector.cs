/*
 * Records where identified content lands. For an area's id, it stores the logical page number and
 * page-sequence object number, and places a zero-offset dummy text run through the adapter. For an
 * index key, it adds an entry against the physical page number. When the LogXYOfIdentifiedBlocks
 * setting is on, it also logs the area's offsets. NoWriter inherits this class, and
 * WriterFactory.write calls collectIdsAndIndexKeys on it for objects that have an id.
 */
using ibex4.collections;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.constants;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// IDCollector is a mind-unknowing writer class that just collects the
	/// id mappings.
	/// </summary>
	class IDCollector
    {
        public void collectIdsAndIndexKeys(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, ObjectWithAttributes source, bool add_objects)
        {
            // Ids are handled first, then index keys. Logging runs last and only when the setting
            // is enabled.
            collectIdAttributes(adapter, tstack, source, add_objects);
            collectIndexKeyAttributes(adapter, source);
            if (adapter.getRC().Settings.LogXYOfIdentifiedBlocks)
            {
                logIdAttributes(adapter, stack, source);
            }
        }

        protected void collectIndexKeyAttributes(WriterAdapter adapter, ObjectWithAttributes source)
        {
            // A missing or empty index key adds nothing. The entry records the physical page
            // number, not the logical one.
            if (source.GetHasProperty(Ids.INDEX_KEY))
            {
                string indexKey = source.get(Ids.INDEX_KEY).getString(source);
                string formattedEntry = source.get(Ids.INDEX_CLASS).getString(source);
                if (!StringHelper.empty(indexKey))
                {
                    RenderingContext rc = adapter.getRC();
                    int current_logicalpagenumber = rc.getPageNumberLogical();
                    rc.addIndexEntry(indexKey, formattedEntry, rc.getPageNumberPhysical());
                }
            }
        }

        /// <summary>
        /// Logs only when the id is non-empty and a logical page is current. The x and y values are
        /// the cumulative offsets from the region, computed over the area stack.
        /// </summary>
        protected void logIdAttributes(WriterAdapter adapter, AreaStack stack, ObjectWithAttributes source)
        {
            if (source.GetHasProperty(Ids.ID))
            {
                string id = source.get(Ids.ID).getString(source);
                if (id != null && id.Length > 0)
                {
                    LogicalPage page = adapter.getRC().getLogicalPage();

                    if (page != null)
                    {
                        int logicalpagenumber = page.getPageNumberLogical();
                        Logger
                            .getLogger()
                            .info(
                                "element id=\""
                                    + id
                                    + "\" page=\""
                                    + logicalpagenumber
                                    + "\" x=\""
                                    + source
                                        .getCumulativeOffsetFromRegionH(stack)
                                    + "\" y=\""
                                    + source
                                        .getCumulativeOffsetFromRegionV(stack)
                                    + "\"");
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the id is absent or empty, or when there is no current logical page.
        /// In that case no id is saved and no dummy run is added.
        /// </summary>
        protected void collectIdAttributes(WriterAdapter adapter, TransformationStack tstack, ObjectWithAttributes source, bool add_objects)
        {
            string id = null;
            if (source.GetHasProperty(Ids.ID))
            {
                id = source.get(Ids.ID).getString(source);
            }

            if (!StringHelper.empty(id))
            {
                LogicalPage page = adapter.getRC().getLogicalPage();

                if (page != null)
                {
                    int logicalpagenumber = page.getPageNumberLogical();
                    RenderingContext rc = adapter.getRC();
                    // Stays 0 when no page sequence is current, so saveId still receives a
                    // sequence number.
                    long seq_no = 0;
                    FOPageSequence fos = rc.getCurrentPageSequence();
                    if (fos != null)
                    {
                        seq_no = fos.getObjectNumber();
                    }

                    rc.saveId(id, logicalpagenumber, seq_no);

                    // Only the first area seen with a given id gets a dummy run. Later calls for
                    // the same id only save it again.
                    if (!adapter.getEmptyTextObjectExistsForId(id))
                    {
                        int font_handle = rc.getFontHandle(source);
                        // A handle of 0 is replaced with the fallback font, so the dummy run
                        // always has a font handle.
                        if (font_handle == 0)
                        {
                            font_handle = rc.getFallbackFontHandle();
                        }

                        // The dummy run is 12 points with zero offsets. It carries the id as its
                        // uid and is added at the source's z-index using the top of the
                        // transformation stack.
                        Run width_text = createDummyRun(adapter.getRC(), font_handle);
                        width_text.setOffsets(0, 0);
                        width_text.uid = source.get(Ids.ID).getString(source);
                        width_text.source_was_root = source is FODocument_Implementation;

                        adapter.addEmptyTextObject(
                            tstack.peek(),
                            id,
                            width_text,
                            source.z_index,
                            add_objects);

                        /* Adjust the transform for page references to place them correctly */
                        if (source is PageReferenceArea)
                        {
                            // For page reference areas, the run's start transform is built from
                            // the allocation block-progression dimension minus the allocation
                            // top-edge offset.
                            Transform t =
                                new Transform(
                                    1,
                                    source.allocation_block_progression_dimension
                                        - source.allocation_offset_top_edge,
                                    0.0f);
                            width_text.setTransformToStartOfRun(t);
                        }
                    }

                }
            }
        }

        private Run createDummyRun(RenderingContext rc, int fontHandle)
        {
            Run run = new DummyTextObject(12.0f, fontHandle);
            return run;
        }
    }
}
