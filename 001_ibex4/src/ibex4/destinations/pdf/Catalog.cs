/*
 * Builds the root catalog dictionary of a PDF being written and keeps the queue of rendered
 * objects that have yet to reach the output. Pages are registered through addPage, and the
 * page-number maps it fills let destinations and bookmarks find page objects later. During layout,
 * callers also register fonts, named destinations, deferred lines, annotations, gradients and
 * embedded files. makePDFObjects then turns these into catalog entries and queued objects near the
 * end of the job. Objects flow from m_unwrittenObjects to disk through flushRenderedObjectToDisk
 * and are then remembered in m_writtenObjects. Deferred lines beyond a fixed count are swapped to
 * a temporary file and read back in the same order when they are finally drawn.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using ibex4.collections;
using ibex4.color;
using ibex4.config;
using ibex4.constants;
using ibex4.destinations.pdf.fonts;
using ibex4.destinations.pdf.maths;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.maths.patterns;
using ibex4.destinations.pdf.maths.shading;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.io;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.utils.metadata;
using ibex4.xml;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// The catalog is itself a PDFDictionary, so entries added with addEntry become keys of the
    /// document's root object, and the catalog is queued for writing like any other object once
    /// makePDFObjects has finished adding entries.
    /// </summary>
    class Catalog : PDFDictionary
    {
        /// <summary>
        /// Filled by addPage. Destination code reads it to turn a logical page number into the
        /// object number of its Page dictionary.
        /// </summary>
        private ibex4.collections.ExtendedMap<int, int> m_logicalPageNumToObjectNumberMap = new ibex4.collections.ExtendedMap<int, int>();
        /// <summary>
        /// Also filled by addPage; getLogicalPageNumberFromPhysical reads it and returns 0 for a
        /// physical number that was never added.
        /// </summary>
        private ibex4.collections.ExtendedMap<int, int> _physicalPageNumberToLogical = new ibex4.collections.ExtendedMap<int, int>();
        private PDFDictionary m_viewer_preferences_dict;
        /// <summary>
        /// Set to false when the temporary swap file cannot be opened, after which addDeferredLine
        /// does not try to open it again.
        /// </summary>
        private bool _deferredFileAccessible = true;
        /// <summary>
        /// Created lazily. It records destination names whose first target had a non-zero location
        /// or came from the root, and is consulted only when UA2.LinkToFirstPageOfIDBlockNotLast is
        /// set.
        /// </summary>
        private ibex4.collections.ExtendedMap<object, object> _existingDestinations;
        /// <summary>
        /// Count of deferred lines kept in memory before addDeferredLine starts writing them to the
        /// swap file; with 110 lines already held, the 111th call opens the file.
        /// </summary>
        private const int MAX_DEFERRED_LINES_IN_MEMORY = 110;
        /// <summary>
        /// Annotations that must be turned into PDF objects only after the deferred lines have been
        /// drawn; generateDeferredHyperlinks reads this list.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> _annotations_for_writing_after_deferred_lines;
        private string _deferredFileName;
        /// <summary>
        /// True once the swap file has been opened for writing. From then on, lines that can be
        /// cached are written out and cleared from memory as they arrive.
        /// </summary>
        private bool _deferred_lines_swap_file_in_use = false;
        private PDFNameTree _named_destinations_dictionary;
        private PDFDictionary _embedded_file_dictionary;
        /// <summary>
        /// Fonts keyed by the font object itself with the same object as value, so adding one
        /// instance twice keeps a single entry.
        /// </summary>
        private ibex4.collections.ExtendedMap<object, object> _fontsInDocument;
        private PageTree _pageTree;
        private OutlineTree _outlineTree;
        private Metadata _metadata;
        private PDFDictionary _markinfo;

        private ibex4.renderer.RenderingContext _rc;
        /// <summary>
        /// Gradient functions, shadings, patterns and alpha graphics states created here. They
        /// receive object numbers when added but go only into this list, which getMathObjects
        /// exposes.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> _mathObjects = new ibex4.formattingobjects.ExtendedList<object>();
        /// <summary>
        /// The default ICC colour space array and its profile stream get object numbers in the
        /// constructor, so other objects can refer to them before setupDefaultICCColorSpace fills
        /// in their content.
        /// </summary>
        private PDFArrayExpandable _default_icc_colorspace = null;
        private PDFICCProfileStream _default_icc_profile_stream = null;
        /// <summary>
        /// Every deferred line in arrival order. When the swap file is in use, this order is also
        /// the order in which lines were written to it, and generateDeferredObjects relies on it to
        /// read them back.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> _deferred_lines = new ibex4.formattingobjects.ExtendedList<object>();
        private ibex4.io.CachingStream _deferred_lines_swap_file = new ibex4.io.CachingStream();
        /// <summary>
        /// Property maps shared between CacheHelper.writeFOLine and readFOLine, so lines read from
        /// the swap file can be rebuilt with the same properties.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<ibex4.collections.ExtendedMap<short, ibex4.properties.Property>> _saved_property_maps = new ibex4.formattingobjects.ExtendedList<ibex4.collections.ExtendedMap<short, ibex4.properties.Property>>();

        /// <summary>
        /// Rendered objects waiting to be written. writeUnwrittenObjects(true) drains the whole
        /// list at end of file.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> m_unwrittenObjects = new ibex4.formattingobjects.ExtendedList<object>();
        /// <summary>
        /// Rendered objects already flushed to the output. writeUnwrittenObjects uses it to avoid
        /// recording the same object twice.
        /// </summary>
        private ibex4.formattingobjects.ExtendedList<object> m_writtenObjects = new ibex4.formattingobjects.ExtendedList<object>();

        /// <summary>
        /// Object numbers are taken from the context in a fixed order: the catalog first, then the
        /// page tree, then the two default ICC objects. The catalog entries for Type, Pages and
        /// Outlines are set here, so they exist before any page is added.
        /// </summary>
        public Catalog(RenderingContext rc)
        {
            _rc = rc;

            setNumber(rc.getNext());

            _pageTree = new PageTree(_rc.getNext());
            
            _outlineTree = new OutlineTree(_rc);

            addEntry(Names.TYPE, Names.CATALOG);
            addEntry(Names.NAME_PAGES, new ibex4.destinations.pdf.primitives.IndirectReference(_pageTree));
            addEntry(Names.OUTLINES, new ibex4.destinations.pdf.primitives.IndirectReference(_outlineTree));

            // setNumberIfZero keeps any number already present, so the array's object number is
            // fixed now even though its contents are added later.
            _default_icc_colorspace = new PDFArrayExpandable();
            _default_icc_colorspace.setNumberIfZero(rc);

            _default_icc_profile_stream = new PDFICCProfileStream();
            _default_icc_profile_stream.setNumberIfZero(rc);
        }

        public PDFObject getDefaultICCColorSpace()
        {
            return _default_icc_colorspace;
        }

        public PDFObject getDefaultColorSpaceStream()
        {
            return _default_icc_profile_stream;
        }

        /// <summary>
        /// Renders every registered font into m_unwrittenObjects. Composite fonts are subset with
        /// the context's object numberer first, and Type 1 fonts are marked as not subset. Fonts
        /// sharing a unique name are each still rendered; the second one only triggers a warning.
        /// If no font was ever added, the method returns at once.
        /// </summary>
        private void writeFonts(RenderingContext rc)
        {
            if (_fontsInDocument == null)
            {
                return;
            }
            ExtendedMap<string, int> poNames = new ExtendedMap<string, int>();

            foreach (System.Collections.Generic.KeyValuePair<object, object> pair in _fontsInDocument)
            {
                IPhysicalFont current_font = (IPhysicalFont)pair.Value;                

                if (current_font is CompositeFont)
                {
                    CompositeFont cf = (CompositeFont)current_font;
                    cf.subset(rc.getObjectNumberer());
                }
                else if (current_font is Type1Font)
                {
                    Type1Font tf = (Type1Font)current_font;
                    tf.nosubset();
                }
                // poNames maps each unique name to the object number of the first font seen with
                // it, so the warning can report both object numbers.
                if (poNames.ContainsKey(current_font.getUniqueName()))
                {
                    int existing = poNames.get(current_font.getUniqueName());
                    Logger.getLogger().warning("font " + current_font.getUniqueName() + " is duplicated, with object numbers " + current_font.getNumber() + " and " + existing);
                }
                else
                {
                    poNames[current_font.getUniqueName()] = current_font.getNumber();
                }
                m_unwrittenObjects.add_range(current_font.render(rc));
            }
        }

        public bool getHasOutlines()
        {
            return (!_outlineTree.isEmpty());
        }

        public void changeToTOCMode()
        {
            _pageTree.changeToTOCMode(_rc);
        }

        // Maps the number of the page in the logical layout to the object number of the PDF Page object

        public void addPage(RenderingContext rc, ibex4.logical.LogicalPage logical_page)
        {
            // Each logical page becomes a Page object with a number assigned at once. The number
            // is stored before the page is handed to the page tree, so destinations can refer to
            // the page as soon as this call returns.
            PDFPage current = new PDFPage(logical_page, rc);

            current.setNumberIfZero(rc);

            this.m_logicalPageNumToObjectNumberMap[logical_page.getPageNumberLogical()] = current.getNumber();

            this._physicalPageNumberToLogical[logical_page.getPageNumberPhysical()] = logical_page.getPageNumberLogical();

            _pageTree.addPage(rc, current);

            // Gives the context a chance to flush whatever objects are ready after every page,
            // rather than holding the whole document until the end.
            rc.writeUnwrittenObjects();
        }

        public ibex4.formattingobjects.ExtendedList<object> getUnwrittenObjects()
        {
            return m_unwrittenObjects;
        }

        public ibex4.formattingobjects.ExtendedList<object> getWrittenObjects()
        {
            return m_writtenObjects;
        }


        /// <summary>
        /// Returns the queue length after the push, for example 5 when four objects were already
        /// waiting.
        /// </summary>
        public int addUnwrittenObject(RenderedObject obj)
        {
            m_unwrittenObjects.push_back(obj);
            return m_unwrittenObjects.size();
        }

        /// <summary>
        /// Objects that allow early writing go to disk at once and into the written list; all
        /// others are queued. The return value is the length of the unwritten queue in either case,
        /// and a null object is ignored.
        /// </summary>
        public int addUnwrittenObjectAndFlush(RenderedObject ro)
        {
            if (ro != null)
            {
                if (ro.getCanBeWrittenToFileBeforeEndOfJob())
                {
                    flushRenderedObjectToDisk(ro);
                    m_writtenObjects.push_back(ro);
                }
                else
                {
                    m_unwrittenObjects.push_back(ro);
                }
            }
            return m_unwrittenObjects.size();
        }

        public void addUnwrittenObjects(ibex4.formattingobjects.ExtendedList<object> list)
        {
            foreach (RenderedObject ro in list)
            {
                addUnwrittenObjectAndFlush(ro);
            }
        }

        /// <summary>
        /// Moves the pages the page tree has not yet rendered into the unwritten queue and clears
        /// them from the tree. This can be called while pages are still being added.
        /// </summary>
        public void makeSomePDFObjects(RenderingContext rc)
        {
            ibex4.formattingobjects.ExtendedList<object> pdf_objects = _pageTree.getAndClearUnrenderedPages();
            m_unwrittenObjects.add_range(pdf_objects);
        }

        /// <summary>
        /// Finishes the document: it queues the remaining pages, sets the catalog entries,
        /// generates deferred lines and the objects that depend on them, and queues the catalog,
        /// the colour space, the outline tree and the fonts. Deferred lines are generated before
        /// the deferred hyperlinks, and every entry of the catalog dictionary is added before the
        /// catalog itself is queued below. generateEmbeddedFiles has to run before this method,
        /// because this method only links embedded files that already exist.
        /// </summary>
        public void makePDFObjects(RenderingContext rc)
        {
            m_unwrittenObjects.add_range(_pageTree.makePDFObjects(rc));
            switch (rc.getDocument().getPageMode())
            {
                case ePageMode.fullscreen:
                    addEntry(Names.PAGE_MODE, Names.FULLSCREEN);
                    break;
                case ePageMode.outlines:
                    addEntry(Names.PAGE_MODE, Names.USEOUTLINES);
                    break;
                case ePageMode.thumbs:
                    addEntry(Names.PAGE_MODE, Names.USETHUMBS);
                    break;
                case ePageMode.none:
                default:
                    // With no explicit page mode, the catalog gets UseOutlines when the outline
                    // tree already has entries. Bookmarks from the FO bookmark tree are added
                    // later in this method, so they do not count for this check.
                    if (getHasOutlines())
                    {
                        addEntry(Names.PAGE_MODE, Names.USEOUTLINES);
                    }
                    else
                    {
                        addEntry(Names.PAGE_MODE, Names.USENONE);
                    }
                    break;
            }

            string url_base = this._rc.getDocument().getPDFBaseURL();
            // A non-empty base URL becomes a separate URI dictionary holding Base, linked from the
            // catalog by reference; null and empty strings add nothing.
            if (url_base != null && url_base.Length > 0)
            {
                PDFDictionary parent_uri = new PDFDictionary();
                parent_uri.setNumberIfZero(rc);
                parent_uri.addEntry(Names.BASE, new ibex4.destinations.pdf.primitives.PrimitiveString(parent_uri, url_base));
                addEntry(Names.URI, new ibex4.destinations.pdf.primitives.IndirectReference(parent_uri));
                m_unwrittenObjects.Add(new RenderedObject(rc, parent_uri));
            }

            // The viewer preferences dictionary is always created and linked, even when the
            // document specifies none and it stays empty.
            m_viewer_preferences_dict = new PDFDictionary();
            m_viewer_preferences_dict.setNumberIfZero(rc);

            ibex4.formattingobjects.ViewerPreferencesNode viewer_preferences = rc.getViewerPreferencesNode();
            if (viewer_preferences != null)
            {
                // Each flag is written only when its specified value is exactly the string "true";
                // any other value, including "True", leaves the key out.
                if ("true".Equals(viewer_preferences.get((short)Property.HIDE_TOOLBAR).getSpecifiedWithUnits()))
                {
                    m_viewer_preferences_dict.addEntry(Names.HIDE_TOOLBAR, PrimitiveBoolean.True);
                }
                if ("true".Equals(viewer_preferences.get((short)Property.HIDE_MENU_BAR).getSpecifiedWithUnits()))
                {
                    m_viewer_preferences_dict.addEntry(Names.HIDE_MENUBAR, PrimitiveBoolean.True);
                }
                if ("true".Equals(viewer_preferences.get((short)Property.HIDE_WINDOW_UI).getSpecifiedWithUnits()))
                {
                    m_viewer_preferences_dict.addEntry(Names.HIDE_WINDOW_UI, PrimitiveBoolean.True);
                }
                if ("true".Equals(viewer_preferences.get((short)Property.FIT_WINDOW).getSpecifiedWithUnits()))
                {
                    m_viewer_preferences_dict.addEntry(Names.FIT_WINDOW, PrimitiveBoolean.True);
                }
                if ("true".Equals(viewer_preferences.get((short)Property.CENTER_WINDOW).getSpecifiedWithUnits()))
                {
                    m_viewer_preferences_dict.addEntry(Names.CENTER_WINDOW, PrimitiveBoolean.True);
                }
                if ("true".Equals(viewer_preferences.get((short)Property.DISPLAY_DOC_TITLE).getSpecifiedWithUnits()))
                {
                    m_viewer_preferences_dict.addEntry(Names.DISPLAY_DOC_TITLE, PrimitiveBoolean.True);
                }
                // PrintScaling is written only for the value "none", and is then set to the name
                // None.
                if ("none".Equals(viewer_preferences.get(Property.PRINT_SCALING).getSpecifiedWithUnits()))
                {
                    m_viewer_preferences_dict.addEntry(Names.PRINT_SCALING, Names.NONE);
                }
            }

            addEntry(Names.VIEWER_PREFERENCES, new ibex4.destinations.pdf.primitives.IndirectReference(m_viewer_preferences_dict));
            m_unwrittenObjects.push_back(new RenderedObject(rc, m_viewer_preferences_dict));

            generateDeferredObjects(rc);
            generateDeferredHyperlinks(rc);

            PDFDictionary names = null;
            // A Names dictionary is made only when there are named destinations or embedded files,
            // and it gets a key for each one that exists.
            if (_named_destinations_dictionary != null || _embedded_file_dictionary != null)
            {
                names = new PDFDictionary();
                names.setNumberIfZero(rc.getObjectNumberer());

                addEntry(Names.NAMES, new ibex4.destinations.pdf.primitives.IndirectReference(names));
            }

            if (names != null)
            {
                if (_named_destinations_dictionary != null)
                {
                    names.addEntry(Names.DESTS, new ibex4.destinations.pdf.primitives.IndirectReference(_named_destinations_dictionary));
                    // The name tree adds its own objects straight to the unwritten queue.
                    this._named_destinations_dictionary.makePDFObjects(rc, m_unwrittenObjects);
                }
                if (_embedded_file_dictionary != null)
                {
                    names.addEntry(Names.EMBEDDEDFILES, new ibex4.destinations.pdf.primitives.IndirectReference(_embedded_file_dictionary));
                }
                m_unwrittenObjects.push_back(new RenderedObject(rc, names));
            }

            generateOpenActionObject(rc);

            ibex4.logical.DocumentBase doc = rc.getDocument();

            // For PDF/A output the catalog also gets an XMP metadata stream, a MarkInfo dictionary
            // with Marked set to true, and a StructTreeRoot. generateMetadata always creates both
            // _metadata and _markinfo, so the null checks only matter if it changes.
            if (rc.getCreatingPDFAFile())
            {
                generateMetadata();
                if (_metadata != null)
                {
                    _metadata.makePDFObjects(rc, m_unwrittenObjects);
                    addEntry(Names.METADATA, new ibex4.destinations.pdf.primitives.IndirectReference(_metadata));

                    if (_markinfo != null)
                    {
                        m_unwrittenObjects.AddRange(_markinfo.getRenderedObjects(rc));
                        addEntry(Names.MARKINFO, new ibex4.destinations.pdf.primitives.IndirectReference(_markinfo));
                    }
                }

                StructTreeRoot struct_tree_root = new StructTreeRoot(rc.getNext(), false);
                struct_tree_root.addEntry(Names.TYPE, Names.STRUCTREEROOT);
                addEntry(Names.STRUCTREEROOT, new IndirectReference(struct_tree_root));
                struct_tree_root.makePDFObjects(rc, m_unwrittenObjects);
            }

            // The catalog is queued here, after every catalog entry above has been added.
            m_unwrittenObjects.push_back(new RenderedObject(rc, this));

            generateFOOutlineEntries(rc);


            // The default colour space array and profile stream are queued on every run, whether
            // or not setupDefaultICCColorSpace filled them.
            m_unwrittenObjects.push_back(new RenderedObject(rc, _default_icc_colorspace));
            m_unwrittenObjects.push_back(new RenderedObject(rc, _default_icc_profile_stream));
            
            if (_outlineTree != null)
            {
                // Outline entries added by generateFOOutlineEntries just above are turned into
                // objects here.
                _outlineTree.makePDFObjects(rc, m_unwrittenObjects);
            }

            ListHelper.addAll(m_unwrittenObjects, generateFontsForXObjects(rc));

            // Fonts are rendered last in this method.
            writeFonts(rc);
        }

        public PageTree getPageTree()
        {
            return _pageTree;
        }

        public ibex4.formattingobjects.ExtendedList<object> generateFontsForXObjects(RenderingContext rc)
        {
            ibex4.formattingobjects.ExtendedList<object> ret = new ibex4.formattingobjects.ExtendedList<object>();
            return ret;
        }

        /// <summary>
        /// Draws all deferred lines through DeferredLineXObjectWriter once their content can be
        /// finalised, and returns at once when none were added. In the swap-file case, the output
        /// stream is closed and reopened for reading, and every line whose FOLine was cleared is
        /// read back in list order. This order has to match the order addDeferredLine wrote them
        /// in. Otherwise, when custom page numbers are used, all lines are still in memory, because
        /// addDeferredLine never starts swapping in that case.
        /// </summary>
        public void generateDeferredObjects(RenderingContext rc)
        {
            if (ExtendedList<object>.empty(_deferred_lines))
            {
                return;
            }
            // Tells the context that the writes that follow are for deferred lines.
            rc.setRenderDeferredLines(true);
            if (_deferred_lines_swap_file_in_use)
            {
                _deferred_lines_swap_file.CloseOutputStream();
                _deferred_lines_swap_file.OpenInputStream();
            }
            AreaStack areas_for_stretching = new AreaStack();
            TransformationStack transformations_for_deferred_line = new TransformationStack();
            // The identity transform is the base of the stack. Each line pushes its own transform
            // before it is written and pops it afterwards, so the stack is back to identity
            // between lines.
            transformations_for_deferred_line.pushIdentity(null);

            DeferredLineXObjectWriter ldw = new DeferredLineXObjectWriter();
            if (_deferred_lines_swap_file_in_use || !rc.getCustomNumbersUsed())
            {
                foreach (PDFDeferredLine deferred_line in _deferred_lines)
                {
                    if (_deferred_lines_swap_file_in_use)
                    {
                        // Lines that could not be cached kept their FOLine in memory. Only cleared
                        // lines are read from the file, so cached and uncached lines can be
                        // interleaved in the list.
                        if (deferred_line.getLine() == null)
                        {
                            Transform transform = new Transform(0, 0, 0, 0, 0, 0);
                            // The line and its transform are rebuilt from the next record of the
                            // swap file, using the shared property maps.
                            FOLine line = CacheHelper.readFOLine(rc, _deferred_lines_swap_file, _saved_property_maps, transform);
                            transform.transformed_object = line;
                            deferred_line.setLine(line).setTransform(transform);
                        }
                    }
                    transformations_for_deferred_line.push(deferred_line.getTransform());
                    bool allow_unwritten_instances_until_pageset_finished = true;
                    ldw.write(rc, areas_for_stretching, transformations_for_deferred_line, deferred_line, allow_unwritten_instances_until_pageset_finished);
                    transformations_for_deferred_line.pop();
                    // The line is released right after it is written, so memory use does not grow
                    // with the number of deferred lines.
                    deferred_line.clearLine();
                }
            }
            else
            {
                // First pass: every current-value citation in every line is marked dynamic and
                // updated before any max-value citation is touched in the second pass, and nothing
                // is written until both passes are done.
                foreach (PDFDeferredLine deferred_line in _deferred_lines)
                {
                    FOLine fol = deferred_line.getLine();
                    foreach (InlineLevelNode ilc_node in fol)
                    {
                        if (ilc_node is FOCustomPageNumberCitation_InsertCurrentValue)
                        {
                            ilc_node.setParent(fol);
                            FOCustomPageNumberCitation_InsertCurrentValue current_value = (FOCustomPageNumberCitation_InsertCurrentValue)ilc_node;
                            current_value.setHasDynamicContent(true);
                            current_value.updateDynamicContent(rc);
                        }
                    }
                }
                foreach (PDFDeferredLine deferred_line in _deferred_lines)
                {
                    FOLine fol = deferred_line.getLine();
                    foreach (InlineLevelNode ilc_node in fol)
                    {
                        if (ilc_node is FOCustomPageNumberCitation_InsertMaxValue)
                        {
                            FOCustomPageNumberCitation_InsertMaxValue max_value = (FOCustomPageNumberCitation_InsertMaxValue)ilc_node;
                            ilc_node.setParent(fol);
                            max_value.setHasDynamicContent(true);
                            max_value.updateDynamicContent(rc);
                        }
                    }
                }
                foreach (PDFDeferredLine deferred_line in _deferred_lines)
                {
                    transformations_for_deferred_line.push(deferred_line.getTransform());
                    bool allow_unwritten_instances_until_pageset_finished = true;
                    ldw.write(rc, areas_for_stretching, transformations_for_deferred_line, deferred_line, allow_unwritten_instances_until_pageset_finished);
                    transformations_for_deferred_line.pop();
                    deferred_line.clearLine();
                }
            }
        }

        /// <summary>
        /// Fonts are deduplicated by object identity. Two different font objects with the same
        /// unique name both stay, and writeFonts warns about them.
        /// </summary>
        public void addFont(IPhysicalFont font)
        {
            if (_fontsInDocument == null)
            {
                _fontsInDocument = new ExtendedMap<object, object>();
            }

            if (!_fontsInDocument.ContainsKey(font))
            {
                _fontsInDocument[font] = font;
            }
        }

        public void addNamedDestination(string name, PDFPage page, float x, float y, bool source_is_root)
        {
            addNamedDestination(name, page.getNumber(), x, y, source_is_root);
        }

        /// <summary>
        /// Returns 0 and logs a severe message when the logical page was never added through
        /// addPage.
        /// </summary>
        public int getPDFObjectNumberForLogicalPage(int pageNumber)
        {
            if (!this.m_logicalPageNumToObjectNumberMap.ContainsKey(pageNumber))
            {
                Logger.getLogger().severe("no page object found for logical page number " + pageNumber);
                return 0;
            }
            
            int pdf_page_number = 0;
            if (this.m_logicalPageNumToObjectNumberMap.ContainsKey(pageNumber))
            {
                pdf_page_number = (int)this.m_logicalPageNumToObjectNumberMap[pageNumber];
            }
            return pdf_page_number;
        }

        /// <summary>
        /// Unknown logical page numbers are ignored without logging.
        /// </summary>
        public void addNamedDestinationToSpecifiedPage(string name, int pageNumber, float x, float y)
        {
            if (this.m_logicalPageNumToObjectNumberMap.ContainsKey(pageNumber))
            {
                int page_number = this.m_logicalPageNumToObjectNumberMap.get(pageNumber);
                addNamedDestination(name, page_number, x, y, false);
            }
        }

        /// <summary>
        /// Adds an XYZ destination to a name tree that is created on first use; a null name does
        /// nothing. The target array is [page reference, XYZ, x, y + 50, null]. For example, page
        /// object 12 with x 72 and y 700 gives [12 0 R /XYZ 72 750 null], and the null zoom keeps
        /// the viewer's current zoom.
        /// </summary>
        public void addNamedDestination(string name, int pageObjectNumber, float x, float y, bool source_is_root)
        {
            if (name == null)
            {
                return;
            }
            
            if (_named_destinations_dictionary == null)
            {
                _named_destinations_dictionary = new PDFNameTree(_rc.getDocument());
            }
            // With the flag set, the first recorded destination for a name wins and later calls
            // return here without changing the tree.
            if (UA2.LinkToFirstPageOfIDBlockNotLast && entryExistsForNameAndHasNonZeroLocation(name))
            {
                return;
            }
            PrimitiveArrayExpandable target = new PrimitiveArrayExpandable();
            target.add(new NonZeroIndirectReference(pageObjectNumber));
            target.add(Names.XYZ);
            target.add(new PrimitiveInteger(x));
            target.add(new PrimitiveInteger(y + 50));
            target.add(PrimitiveNull.Instance);

            _named_destinations_dictionary.addEntry(name, target);

            if (UA2.LinkToFirstPageOfIDBlockNotLast)
            {
                // The && binds tighter than ||, so a name is recorded when both x and y are
                // non-zero, or when the source is the root. A first call at (0, 0) from elsewhere
                // is not recorded, so a later call can add the name again. The early return above
                // means Add never receives a name that is already present.
                if (x != 0 && y != 0 || source_is_root)
                {
                    if (_existingDestinations == null)
                    {
                        _existingDestinations = new ExtendedMap<object, object>();
                    }
                    _existingDestinations.Add(name, name);
                }
            }
        }

        public bool entryExistsForNameAndHasNonZeroLocation(string name)
        {
            if (_existingDestinations == null)
            {
                return false;
            }
            return _existingDestinations.ContainsKey(name);
        }

        public DocumentBase getDocument()
        {
            return _rc.getDocument();
        }

        public void setTOCLocation()
        {
            _pageTree.setTOCLocation(_rc);
        }

        /// <summary>
        /// Returns without adding anything when there is no document, no bookmark tree or no
        /// bookmarks. Otherwise it walks the tree from an empty path.
        /// </summary>
        private void generateFOOutlineEntries(RenderingContext rc)
        {
            FODocument_Implementation fod = (FODocument_Implementation)_rc.getDocument();
            if (fod == null)
            {
                return;
            }
            ibex4.formattingobjects.FOBookmarkTree tree = rc.getBookmarkTree();
            if (tree == null)
            {
                return;
            }
            ibex4.formattingobjects.ExtendedList<object> bookmarks = tree.getBookmarks();
            if (ExtendedList<object>.empty(bookmarks))
            {
                return;
            }
            // The path of 1-based child positions from the root to the current bookmark, passed to
            // addOutlineEntry to place each entry.
            ibex4.formattingobjects.ExtendedList<int> stack = new ibex4.formattingobjects.ExtendedList<int>();
            addBookmarks(stack, bookmarks);
        }

        /// <summary>
        /// Walks the bookmarks depth first. For a top-level A with children A1 and A2, followed by
        /// B, the paths are [1], [1,1], [1,2] and [2]. child_num grows only when an entry is added,
        /// so a skipped bookmark does not use up a position, and its children are not visited.
        /// </summary>
        private void addBookmarks(ibex4.formattingobjects.ExtendedList<int> stack, ibex4.formattingobjects.ExtendedList<object> bookmarks)
        {
            int child_num = 1;
            foreach (FOBookmark current in bookmarks)
            {
                stack.push_back(child_num);

                // The internal destination is read into page_number and passed on as the target of
                // the outline entry.
                string page_number = current.get(Property.INTERNAL_DESTINATION).getString(current);
                string destination = current.get(Property.EXTERNAL_DESTINATION).getString(current);
                // A bookmark needs an internal destination. External-only bookmarks and bookmarks
                // with neither destination are only logged.
                if (StringHelper.empty(page_number) && StringHelper.empty(destination))
                {
                    Logger.getLogger().warning("bookmark at " + current.getXMLLocationLine() + "," + current.getXMLLocationPos() + " has no internal-destination attribute");
                }
                else if (StringHelper.empty(page_number) && !StringHelper.empty(destination))
                {
                    Logger.getLogger().warning("bookmark at " + current.getXMLLocationLine() + "," + current.getXMLLocationPos() + " - external-destination is not currently supported");
                }
                else
                {
                    bool bold = false;
                    bool italic = false;
                    // Defaults when the bookmark sets no properties: black, not bold, not italic,
                    // closed.
                    string colour = "black";
                    bool open = false;
                    FOBookmarkTitle fobt = current.getTitle();
                    if (fobt == null)
                    {
                        Logger.getLogger().info("bookmark is missing bookmark-title element");
                    }
                    else
                    {
                        string title = fobt.extractTextFromChildElements();
                        if (current.GetHasProperty(Property.COLOR))
                        {
                            colour = current.get(Property.COLOR).getString(current);
                        }
                        if (current.GetHasProperty(Property.FONT_WEIGHT))
                        {
                            string fw = current.get(Property.FONT_WEIGHT).getString(current);
                            if ("bold".Equals(fw))
                            {
                                bold = true;
                            }
                        }
                        if (current.GetHasProperty(Property.FONT_STYLE))
                        {
                            string fs = current.get(Property.FONT_STYLE).getString(current);
                            if ("italic".Equals(fs))
                            {
                                italic = true;
                            }
                        }
                        string bookmark_state = current.get(Property.STARTING_STATE).getSpecifiedWithUnits();
                        // Only a starting state of exactly "show" opens the entry; any other value
                        // leaves it closed.
                        if ("show".Equals(bookmark_state))
                        {
                            open = true;
                        }
                        _outlineTree.addOutlineEntry(stack, page_number, title, open, colour, bold, italic);
                        addBookmarks(stack, current.getBookmarks());

                        child_num++;
                    }
                }
                // Removes this bookmark's position, so the path belongs to the parent again before
                // the next sibling is pushed.
                stack.remove_at(stack.Count - 1);
            }
        }

        public NamedExtendedGraphicsState createNewGState(RenderingContext rc, int alphaValue, bool stroking)
        {
            // The number is taken from the context and set explicitly, so the setNumberIfZero
            // inside addObjectForLaterRendering keeps it.
            int ref1 = rc.getNext();
            GStateForSettingAlpha gs = new GStateForSettingAlpha(ref1, alphaValue, stroking);
            gs.setNumber(ref1);
            addObjectForLaterRendering(gs);
            return gs;
        }

        /// <summary>
        /// Builds one exponential function with exponent 1.0 for each pair of adjacent colours and
        /// joins them with a stitching function over bounds. Three colours, for example, give two
        /// functions. With fewer than two colours no function is made. The radial shading and the
        /// pattern wrapping it are both registered in resources and queued in _mathObjects.
        /// </summary>
        public ComplexPattern createNewRadialGradient(ibex4.utils.ResourceUsage resources, ExtendedList<object> colors, ExtendedList<float> bounds, RadialCoordinates coords, ExtendedList<float> positions, int opacity_gstate_number)
        {
            AbstractFunction complexfunc, func;
            float[] c0 = null;
            float[] c1 = null;
            double exp = 1.0;

            int i;
            int kl = colors.size() - 1;
            ExtendedList<object> exp_funcs = new ExtendedList<object>();
            for (i = 0; i < kl; i++)
            {
                FOColour col1 = (FOColour)colors.getAt(i);
                FOColour col2 = (FOColour)colors.getAt(i + 1);
                c0 = PDFColorFactory.getColorVector(_rc, col1);
                c1 = PDFColorFactory.getColorVector(_rc, col2);
                func = new ExponentialInterpolationFunction(null, null, c0, c1, exp);
                addObjectForLaterRendering(func);
                exp_funcs.push_back(func);
            }

            complexfunc = new StitchingFunction(null, null, exp_funcs, bounds, null);
            addObjectForLaterRendering(complexfunc);

            AbstractShadingPattern xpat = new RadialShadingPattern(null, null, false, coords, null, complexfunc, null);
            addObjectForLaterRendering(xpat);

            resources.add("Shading", xpat);

            ComplexPattern pat = new SmoothShadingPattern(xpat, null, null, null);
            // An opacity graphics state number of 0 means none; any other number is linked from
            // the pattern as ExtGState by a stub reference.
            if (opacity_gstate_number != 0)
            {
                pat.addEntry(Names.EXTGSTATE, new IndirectReferenceStub(opacity_gstate_number));
            }

            resources.add("Pattern", pat);
            addObjectForLaterRendering(pat);
            return pat;
        }

        /// <summary>
        /// Works like createNewRadialGradient, but builds an axial shading and sets the shading's
        /// colour space to the document colour space.
        /// </summary>
        public ComplexPattern createNewLinearGradient(ibex4.utils.ResourceUsage resources, ExtendedList<object> colors, ExtendedList<float> bounds, AxialCoordinates coords, ExtendedList<float> positions, int opacity_gstate_number)
        {
            AbstractFunction complexfunc, func;
            float[] c0 = null;
            float[] c1 = null;
            double exp = 1.0;

            int i;
            int kl = colors.size() - 1;
            ExtendedList<object> exp_funcs = new ExtendedList<object>();
            for (i = 0; i < kl; i++)
            {
                FOColour col1 = (FOColour)colors.getAt(i);
                FOColour col2 = (FOColour)colors.getAt(i + 1);
                c0 = PDFColorFactory.getColorVector(_rc, col1);
                c1 = PDFColorFactory.getColorVector(_rc, col2);
                func = new ExponentialInterpolationFunction(null, null, c0, c1, exp);
                addObjectForLaterRendering(func);
                exp_funcs.push_back(func);
            }

            complexfunc = new StitchingFunction(null, null, exp_funcs, bounds, null);
            addObjectForLaterRendering(complexfunc);


            float start_pad = 0;
            float end_pad = 0;
            if (positions != null)
            {
                if (positions.size() > 0)
                {
                    start_pad = positions.getAt(0);
                }
                if (positions.size() > 1)
                {
                    end_pad = 1.0f - positions.getAt(1);
                }
            }

            start_pad = 0;
            end_pad = 0;

            float xl = coords.x2;
            if (Math.Abs(start_pad) > 0.001)
            {
                coords.x1 = coords.x1 + xl * start_pad;
            }
            if (Math.Abs(end_pad) > 0.001)
            {
                coords.x2 = coords.x2 - xl * end_pad;
            }
            AbstractShadingPattern xpat = new AxialShadingPattern(null, null, false, coords, null, complexfunc, null);
            xpat.setColorSpace(_rc.getDocumentColorSpace());
            addObjectForLaterRendering(xpat);

            resources.add("Shading", xpat);

            ComplexPattern pat = new SmoothShadingPattern(xpat, null, null, null);
            if (opacity_gstate_number != 0)
            {
                pat.addEntry(Names.EXTGSTATE, new IndirectReferenceStub(opacity_gstate_number));
            }
            resources.add("Pattern", pat);
            addObjectForLaterRendering(pat);
            return pat;
        }

        /// <summary>
        /// Null objects are ignored. Numbers are assigned only to objects that have none, and the
        /// objects go into _mathObjects, not into the unwritten queue.
        /// </summary>
        private void addObjectForLaterRendering(PDFObject obj)
        {
            if (obj != null)
            {
                obj.setNumberIfZero(_rc);
                _mathObjects.push_back(obj);
            }
        }

        public ibex4.formattingobjects.ExtendedList<object> getMathObjects()
        {
            return _mathObjects;
        }

        public void addAnnotationForWritingAfterDeferredLines(Annotation annotation)
        {
            if (_annotations_for_writing_after_deferred_lines == null)
            {
                _annotations_for_writing_after_deferred_lines = new ExtendedList<object>();
            }
            _annotations_for_writing_after_deferred_lines.push_back(annotation);
        }

        /// <summary>
        /// Runs from makePDFObjects after generateDeferredObjects, and puts each queued
        /// annotation's objects into the unwritten queue.
        /// </summary>
        private void generateDeferredHyperlinks(RenderingContext rc)
        {
            if (_annotations_for_writing_after_deferred_lines == null)
            {
                return;
            }
            foreach (Annotation ann in _annotations_for_writing_after_deferred_lines)
            {
                ann.makePDFObjects(rc, m_unwrittenObjects);
            }
        }

        /// <summary>
        /// Adds an OpenAction to the catalog only when there is JavaScript code at least one
        /// character long. The action is a dictionary with S set to JavaScript and the code as its
        /// JS string.
        /// </summary>
        private void generateOpenActionObject(RenderingContext rc)
        {
            JavascriptCodeBlock jcb = rc.getJavascriptCodeBlock();
            if ((jcb == null) || (jcb.code == null) || (jcb.code.Length < 1))
            {
                return;
            }

            PDFDictionary action = new PDFDictionary();
            action.setNumberIfZero(rc.getObjectNumberer());
            addEntry(Names.OPENACTION, new ibex4.destinations.pdf.primitives.IndirectReference(action));
            action.addEntry(Names.S, Names.JAVASCRIPT);
            StringBuilder relevant_text = new StringBuilder();
            for (int i = 0; i < jcb.code.Length; i++)
            {
                char ch = jcb.code[i];
                if (ch == '(')
                {
                    relevant_text.Append("(");
                }
                else if (ch == ')')
                {
                    relevant_text.Append(")");
                }
                else
                {
                    relevant_text.Append(ch);
                }
            }
            action.addEntry(Names.JS, new PrimitiveString(action, relevant_text.ToString()));
            m_unwrittenObjects.push_back(new RenderedObject(rc, action));
        }

        /// <summary>
        /// Appends a line, and once MAX_DEFERRED_LINES_IN_MEMORY lines are held, switches to a swap
        /// file if it is accessible and custom page numbers are not in use. On that switch, every
        /// cacheable line already in the list is written and cleared. From then on, each new
        /// cacheable line is written and cleared as it arrives, and uncacheable lines stay in
        /// memory. If the file cannot be opened, the failure is logged, accessibility is turned off
        /// and the exception is rethrown.
        /// </summary>
        public void addDeferredLine(PDFDeferredLine deferred_line)
        {
            if (!_deferred_lines_swap_file_in_use)
            {
                if (_deferredFileAccessible && _deferred_lines.size() >= MAX_DEFERRED_LINES_IN_MEMORY && !_rc.getCustomNumbersUsed())
                {
                    _deferredFileName = _rc.getTemporaryFileManager().getFileName();
                    try
                    {
                        _deferred_lines_swap_file.OpenForWritingAndAssignName(_deferredFileName);
                        _deferred_lines_swap_file_in_use = true;
                    }
                    catch (System.Exception t)
                    {
                        _deferredFileAccessible = false;
                        Logger.getLogger().info("exception trying to create temporary file " + _deferredFileName);
                        Logger.getLogger().info(t.Message);
                        throw;
                    }

                    // Lines are written in list order, which generateDeferredObjects relies on
                    // when it reads them back.
                    if (_deferred_lines_swap_file_in_use)
                    {
                        foreach (PDFDeferredLine existing_dl in _deferred_lines)
                        {
                            FOLine line = existing_dl.getLine();
                            if (CacheHelper.getCanBeCached(line))
                            {
                                Transform t = existing_dl.getTransform();
                                CacheHelper.writeFOLine(_deferred_lines_swap_file, line, t, _saved_property_maps);
                                existing_dl.clearLine();
                            }
                        }
                    }
                }
            }
            _deferred_lines.Add(deferred_line);
            if (_deferred_lines_swap_file_in_use)
            {
                FOLine line = deferred_line.getLine();
                if (CacheHelper.getCanBeCached(line))
                {
                    CacheHelper.writeFOLine(_deferred_lines_swap_file, line, deferred_line.getTransform(), _saved_property_maps);
                    deferred_line.clearLine();
                }
            }
        }

        /// <summary>
        /// At end of file, every queued object is a candidate and the queue is emptied. Otherwise
        /// only the objects the page tree reports as flushable are written. Each candidate is
        /// flushed, then appended to the written list unless it was already there before this call.
        /// </summary>
        public void writeUnwrittenObjects(bool endOfFile)
        {
            ExtendedList<object> candidates = null;

            if (endOfFile)
            {
                candidates = new ExtendedList<object>(m_unwrittenObjects);
                m_unwrittenObjects.clear();
            }
            else
            {
                candidates = _pageTree.getFlushableRenderedObjects();
            }
            if (!ExtendedList<object>.empty(candidates))
            {
                foreach (RenderedObject ro in candidates)
                {
                    flushRenderedObjectToDisk(ro);
                }

                // The lookup map is built from the written list before candidates are appended, so
                // duplicates are checked only against objects written in earlier calls.
                ExtendedMap<object, object> ro_words = new ExtendedMap<object, object>();
                foreach (RenderedObject written in m_writtenObjects)
                {
                    ro_words.Add(written, written);
                }
                foreach (RenderedObject strike_through in candidates)
                {
                    if (ro_words.ContainsKey(strike_through))
                    {
                        continue;
                    }
                    m_writtenObjects.push_back(strike_through);
                }
            }
        }

        /// <summary>
        /// Writes each object and records it, with no duplicate check; a null list is ignored.
        /// </summary>
        public void writeRenderedObjectsAndRememberThem(ExtendedList<object> candidates)
        {
            if (candidates == null)
            {
                return;
            }
            foreach (RenderedObject ro in candidates)
            {
                flushRenderedObjectToDisk(ro);
                m_writtenObjects.push_back(ro);
            }
        }

        /// <summary>
        /// Records the current output offset as the object's position before writing its bytes.
        /// Objects with null or empty content still get an offset, but nothing is written and they
        /// are not freed.
        /// </summary>
        private void flushRenderedObjectToDisk(RenderedObject ro)
        {
            if (ro == null)
            {
                return;
            }
            ro.setOffset(_rc.getOffset());
            byte[] data = ro.getContent();
            if (data != null)
            {
                if (data.Length > 0)
                {
                    _rc.write(data);
                    ro.free();
                }
            }
        }

        /// <summary>
        /// Closes the swap file and deletes it only if it was ever opened. Any exception during
        /// cleanup is ignored, so this call does not throw.
        /// </summary>
        public void deleteDeferredFile()
        {
            if (_deferred_lines_swap_file_in_use)
            {
                try
                {
                    if (_deferred_lines_swap_file != null)
                    {
                        _deferred_lines_swap_file.CloseAllStreams();
                        IOHelper.deleteFile(_deferredFileName);
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }

        public int getLogicalPageNumberFromPhysical(int physical_pn)
        {
            if (_physicalPageNumberToLogical.ContainsKey(physical_pn))
            {
                return this._physicalPageNumberToLogical.get(physical_pn);
            }
            return 0;
        }

        /// <summary>
        /// Makes an alpha graphics state in the same way as createNewGState and queues it in
        /// _mathObjects.
        /// </summary>
        public NamedExtendedGraphicsState createGStateToWrapImage(RenderingContext rc, ibex4.utils.ResourceUsage resources, int alphaValue, bool stroking)
        {
            int alpha_number = rc.getNext();
            GStateForSettingAlpha gssa = new GStateForSettingAlpha(alpha_number, alphaValue, stroking);
            gssa.setNumber(alpha_number);
            addObjectForLaterRendering(gssa);
            return gssa;
        }

        /// <summary>
        /// Fills the default colour space array as [ICCBased, profile reference] with N set to 3
        /// components. It then loads the sRGB profile from the assembly's embedded resources,
        /// trying three resource names in order. If none is found, it logs and returns: the array
        /// and N are already set, but the stream stays empty and the context is not given the
        /// object numbers.
        /// </summary>
        public void setupDefaultICCColorSpace(RenderingContext rc)
        {
            _default_icc_colorspace.add(Names.ICCBASED);
            _default_icc_colorspace.add(new IndirectReference(_default_icc_profile_stream));
            _default_icc_profile_stream.addEntry(Names.N, new PrimitiveInteger(3));

            MemoryStream sms = new MemoryStream();

            byte[] buffer = new byte[10 * 1024];

            Assembly a = GetType().Assembly;
            Stream sRGB_profile_stream = a.GetManifestResourceStream("xslfo.sRGB_Color_Space_Profile.icm");
            if (sRGB_profile_stream == null)
            {
                sRGB_profile_stream = a.GetManifestResourceStream("sRGB_Color_Space_Profile.icm");
            }
            if (sRGB_profile_stream == null)
            {
                sRGB_profile_stream = a.GetManifestResourceStream("IbexDotnetCore.sRGB_Color_Space_Profile.icm");
            }

            if (sRGB_profile_stream == null)
            {
                Logger.getLogger().severe("cannot load resource sRGB_Color_Space_Profile.icm");
                return;
            }

            int length = 0;
            // Copies the resource in 10 KB chunks until Read returns 0.
            while ((length = sRGB_profile_stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                sms.Write(buffer, 0, length);
            }


            sRGB_profile_stream.Close();

            byte[] uncompressed = sms.ToArray();
            if (uncompressed != null && rc.Settings.Verbose)
            {
                Logger.getLogger().info("uncompressed size of color profile file is " + uncompressed.Length);
            }

            _default_icc_profile_stream.append(uncompressed);
            // Tells the context the object numbers of both colour space objects so content can
            // refer to them.
            _rc.setColorSpaceMainObjectNumber(_default_icc_colorspace.getNumber()).setColorSpaceStreamObjectNumber(_default_icc_profile_stream.getNumber());
        }

        /// <summary>
        /// Builds the XMP metadata stream and the MarkInfo dictionary for PDF/A output. The packet
        /// header is always written. User metadata, when present, is parsed and its creation date,
        /// modification date and producer are each updated unless the matching property is exactly
        /// "false". The context is told whether title, author and subject were found in it.
        /// </summary>
        private void generateMetadata()
        {
            _metadata = new Metadata(_rc.getNext(), true);
            _metadata.addEntry(Names.SUBTYPE, Names.XML);

            StringBuilder sb = new StringBuilder();

            sb.Append("<?xpacket ");
            sb.Append("begin=\"\uFEFF\"");
            sb.Append(" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>");

            PDFANode pdfa = _rc.getPDFANode();
            if (pdfa != null)
            {
                string metadata = pdfa.getMetadata();
                if (!StringHelper.empty(metadata))
                {
                    MetadataHelper mh = new MetadataHelper(_rc);
                    mh.setContent(metadata);
                    mh.initialiseDOM();
                    bool creationDate_update = true;

                    if (pdfa.GetHasProperty(Property.PDFA_UPDATE_CREATE_DATE))
                    {
                        string create_date_w = pdfa.get(Property.PDFA_UPDATE_CREATE_DATE).getSpecifiedWithUnits();
                        if ("false".Equals(create_date_w))
                        {
                            creationDate_update = false;
                        }
                    }
                    if (creationDate_update)
                    {
                        mh.updateCreationDate();
                    }


                    bool modDate_update = true;
                    if (pdfa.GetHasProperty(Property.PDFA_UPDATE_MODIFY_DATE))
                    {
                        string mod_day_w = pdfa.get(Property.PDFA_UPDATE_MODIFY_DATE).getSpecifiedWithUnits();
                        if ("false".Equals(mod_day_w))
                        {
                            modDate_update = false;
                        }
                    }
                    if (modDate_update)
                    {
                        mh.updateModificationDate();
                    }


                    bool producer_update = true;
                    if (pdfa.GetHasProperty(Property.PDFA_UPDATE_PRODUCER))
                    {
                        string producer_w = pdfa.get(Property.PDFA_UPDATE_PRODUCER).getSpecifiedWithUnits();
                        if ("false".Equals(producer_w))
                        {
                            producer_update = false;
                        }
                    }
                    if (producer_update)
                    {
                        mh.updateProducer();
                    }

                    if (mh.getTitleIsInXML())
                    {
                        _rc.setTitleLoadedFromMetadata(true);
                    }
                    if (mh.getIsAuthorInXML())
                    {
                        _rc.setAuthorLoadedFromMetadata(true);
                    }
                    if (mh.getSubjectIsInXML())
                    {
                        _rc.setSubjectLoadedFromMetadata(true);
                    }

                    string content = mh.getContent();
                    sb.Append(content);
                }
            }

            // Appends 40 lines of 100 spaces each, 4,040 characters of padding, before the closing
            // packet trailer.
            for (int i = 0; i < 40; i++)
            {
                for (int j = 0; j < 100; j++)
                {
                    sb.Append(' ');
                }
                sb.Append('\n');
            }
            sb.Append("<?xpacket end=\"w\"?>");

            // The packet is stored as UTF-8 bytes in the metadata stream.
            byte[] blah = ByteHelper.getBytesUTF8(sb.ToString());
            _metadata.append(blah);

            _markinfo = new PDFDictionary(_rc.getNext());
            _markinfo.addEntry(Names.MARKED, PrimitiveBoolean.True);
        }

        /// <summary>
        /// Turns each attach node with a src into a Flate-compressed embedded file stream and a
        /// file specification. It then builds the EmbeddedFiles name dictionary from the
        /// specifications sorted by name. Nodes without src, with load failures or with empty data
        /// are logged or skipped. With no nodes at all, nothing is created and makePDFObjects adds
        /// no EmbeddedFiles entry. If every node is skipped, an empty name dictionary is still
        /// made.
        /// </summary>
        public void generateEmbeddedFiles()
        {
            ibex4.formattingobjects.ExtendedList<object> eff = _rc.getEmbeddedFiles();
            if (ExtendedList<object>.empty(eff))
            {
                return;
            }

            IbexSortedList sorted = new IbexSortedList();

            foreach (EmbeddedFileNode eff_node in eff)
            {
                if (!eff_node.GetHasProperty(Property.SRC))
                {
                    Logger.getLogger().severe("ibex:attach element has no src attribute");
                    continue;
                }

                string filename = eff_node.get(Property.SRC).getSpecifiedWithUnits();
                byte[] data = null;

                try
                {
                    DataLoader ddl = new DataLoader();
                    data = ddl.getAnyDataFromURL(_rc, filename);

                    if (data == null)
                    {
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Logger.getLogger().severe("ibex:attach element: exception opening file \"" + filename + "\"" + e.Message);
                }

                // Both a null result and an exception leave data null, so failed loads end here
                // and the node is skipped.
                if (data == null || data.Length < 1)
                {
                    continue;
                }

                PDFDictionaryWithStream file_stream = new PDFDictionaryWithStream(_rc.getNext(), true);
                bool compression = true;
                int uncompressed_size = data.Length;

                if (compression)
                {
                    data = Flate.compress(data);
                    file_stream.addEntry(Names.FILTER, Names.FLATEDECODE);
                }

                if (eff_node.GetHasProperty(Property.MIMETYPE))
                {
                    // mime types are structured to begin with a specific keyword, a /, and a string symbol with no spaces
                    string type_name = eff_node.get(Property.MIMETYPE).getSpecifiedWithUnits();
                    file_stream.addEntry(Names.SUBTYPE, new Name(type_name));
                }

                file_stream.append(data);
                // DL and the Params Size entry hold the uncompressed length, while Length holds
                // the compressed length. For example, 10,000 bytes compressing to 3,000 give DL
                // 10000, Size 10000 and Length 3000.
                file_stream.addEntry(Names.DL, new PrimitiveInteger(uncompressed_size));
                file_stream.addEntry(Names.LENGTH, new PrimitiveInteger(data.Length));

                PrimitiveDictionary params_dict = new PrimitiveDictionary();
                params_dict.addEntry(Names.SIZE, new PrimitiveInteger(uncompressed_size));
                file_stream.addEntry(Names.PARAMS, params_dict);
                m_unwrittenObjects.push_back(new RenderedObject(_rc, file_stream));

                PDFDictionary ef_dict = new PDFDictionary(_rc.getNext());
                ef_dict.addEntry(Names.TYPE, Names.FILESPEC);

                PrimitiveDictionary f_dict = new PrimitiveDictionary();
                f_dict.addEntry(Names.F, new IndirectReference(file_stream));
                ef_dict.addEntry(Names.EF, f_dict);

                // The display name defaults to the src value unless UF_NAME is set. The same
                // string is used for both F and UF, and as the sort key.
                String uf_name = filename;
                if (eff_node.GetHasProperty(Property.UF_NAME))
                {
                    uf_name = eff_node.get(Property.UF_NAME).getSpecifiedWithUnits();
                }
                PrimitiveString PS = PrimitiveFactory.makeString(uf_name, _rc.getDocument(), this);
                ef_dict.addEntry(Names.F, PS);
                ef_dict.addEntry(Names.UF, PS);

                string description = filename;
                // The description is empty unless F_DESC is set; the src value is never used as
                // the description.
                if (!eff_node.GetHasProperty(Property.F_DESC))
                {
                    description = "";
                }
                else
                {
                    description = eff_node.get(Property.F_DESC).getSpecifiedWithUnits();
                }
                ef_dict.addEntry(Names.DESC, PrimitiveFactory.makeString(description, _rc.getDocument(), this));

                m_unwrittenObjects.push_back(new RenderedObject(_rc, ef_dict));
                IndirectReference ir = new IndirectReference(ef_dict);
                sorted.Add(uf_name, ir);

                // Nodes with an id have their file specification stored in the context under that
                // id so other objects can look it up.
                if (eff_node.GetHasProperty(Property.ID))
                {
                    string id = eff_node.id();
                    _rc.storeEmbeddedFileId(id, ef_dict);
                }
                   
            }
            _embedded_file_dictionary = new PDFDictionary(_rc.getNext());
            PrimitiveArrayExpandable pae = new PrimitiveArrayExpandable();
            // The Names array alternates name string and reference, in the sorted order of
            // IbexSortedList, as a PDF name tree requires its keys to be sorted.
            foreach (System.Collections.Generic.KeyValuePair<Object,Object> kv in sorted)
            {
                string name = (string) kv.Key;
                PrimitiveString name_string = PrimitiveFactory.makeStringUnicode(name, _rc.getDocument(), this);
                IndirectReference handle = (IndirectReference)kv.Value;
                pae.add(name_string);
                pae.add(handle);
            }
            _embedded_file_dictionary.addEntry(Names.NAMES, pae);
            m_unwrittenObjects.push_back(new RenderedObject(_rc, _embedded_file_dictionary));
        }
    }
}
