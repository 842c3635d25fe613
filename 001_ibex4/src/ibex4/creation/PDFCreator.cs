/*
 * Drives the turning of a parsed document into PDF pages. createDocument runs groups of readers
 * over the rendering context in a fixed order, builds an implied flow map, sets up colour profiles
 * and embedded files, then walks every page sequence in the intermediate format, recursing into
 * wrappers. For each page sequence, flow-map assignments become FlowRouting objects that tie flow
 * and static-content headers to region names, a page master is chosen, and pages are generated one
 * at a time until the driving flows, pending footnotes and pending before-floats run out. Per-page
 * state lives on the RenderingContext (current page, and pending blocks, footnotes and floats
 * keyed by routing), so each page must be initialised, laid out, saved and disposed in that order
 * before the next one begins.
 */
using System.Collections.Generic;
using ibex4.collections;
using constants = ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.exceptions;
using formatters = ibex4.formatters;
using formattingobjects = ibex4.formattingobjects;
using ibex4.interfaces;
using intermediateformat = ibex4.intermediateformat;
using layout = ibex4.layout;
using logical = ibex4.logical;
using logging = ibex4.logging;
using ibex4.reading;
using attach = ibex4.reading.attach;
using bookmarks = ibex4.reading.bookmarks;
using declarations = ibex4.reading.declarations;
using javascript = ibex4.reading.javascript;
using masterset = ibex4.reading.masterset;
using pdfa = ibex4.reading.pdfa;
using pdfx = ibex4.reading.pdfx;
using properties = ibex4.reading.properties;
using ps = ibex4.reading.ps;
using reading = ibex4.reading;

using root = ibex4.reading.root;
using security = ibex4.reading.security;
using viewerpreferences = ibex4.reading.viewerpreferences;
using regions = ibex4.regions;
using renderer = ibex4.renderer;
using ibex4.utils.helpers;
using visitors = ibex4.visitors;
using xml = ibex4.xml;
using FOTable = ibex4.formattingobjects.tables.FOTable;
using System.Text;
using System;
using FOPageSequence = ibex4.formattingobjects.FOPageSequence;

namespace ibex4.creation
{
    /// <summary>
    /// Keeps counters that outlive a single page sequence: the run of empty pages, pages generated,
    /// elements read and the last progress report. pages_generated is not reset between page
    /// sequences, so the MaxPages limit and progress reports count pages across the whole document.
    /// </summary>
    class PDFCreator
    {
        /// <summary>
        /// Name given to the implied flow map built by createDefaultFlowMapIfRequired; a page
        /// sequence without a flow-map-reference looks up this name.
        /// </summary>
        public const string DEFAULT_FLOW_MAP_NAME = "implied";
        /// <summary>
        /// Numeric property ids passed to setProperty, GetHasProperty and get on flow-map objects:
        /// the map's name, a flow-name specifier's reference and a region-name specifier's
        /// reference.
        /// </summary>
        const short FLOW_MAP_NAME_PROPERTY = 296;
        const short FLOW_NAME_REFERENCE_PROPERTY = 297;
        const short REGION_NAME_REFERENCE_PROPERTY = 299;
        /// <summary>
        /// Count of consecutive pages whose body regions were empty. Any non-empty page resets it
        /// to zero, and it is checked against MaxEmptyPagesBeforeException only when
        /// DetectEmptyPages is set.
        /// </summary>
        int m_sequential_empty_pages = 0;
        /// <summary>
        /// Total pages saved, footnote-only pages included. It drives the MaxPages limit, the log
        /// line every hundred pages and the progress throttling.
        /// </summary>
        public int pages_generated = 0;
        /// <summary>
        /// Builds the whole document in order: front-matter readers, the implied flow map, colour
        /// profile and embedded files, every page sequence, then bookmarks. Within each group the
        /// readers run in array order.
        /// </summary>
        public void createDocument(renderer.RenderingContext rc)
        {
            // Root and layout master set are read first, because createDefaultFlowMapIfRequired
            // reads the layout master set from the context and adds the implied map to it.
            XMLEventReader[] early_readers = {
                new root.RootReader(),
                new masterset.MasterSetReader(),
            };
            for (int i = 0; i < early_readers.Length; i++)
            {
                XMLEventReader r = early_readers[i];
                r.create(rc);
            }
            createDefaultFlowMapIfRequired(rc);
            // The PDF/X and PDF/A flags tested further down are read from the context only after
            // this group and the next one have run.
            XMLEventReader[] later_readers = {
                new declarations.DeclarationsAndColourProfileReader(),
                new pdfx.PDFXReader(),
                new pdfa.PDFAReader(),
                new javascript.JavascriptReader(),
            };
            for (int i = 0; i < later_readers.Length; i++)
            {
                XMLEventReader r = later_readers[i];
                r.create(rc);
            }
            // Security, document properties, attachments and viewer preferences are all read
            // before embedded files are generated below.
            XMLEventReader[] last_readers = {
                new security.SecurityReader(),
                new ibex4.reading.properties.PropertiesReader(),
                new attach.AttachmentsReader(),
                new viewerpreferences.ViewerPreferencesReader(),
            };
            for (int i = 0; i < last_readers.Length; i++)
            {
                XMLEventReader r = last_readers[i];
                r.create(rc);
            }
            Catalog container = rc.getCatalog();
            // All three branches call setupDefaultICCColorSpace when a catalog exists and differ
            // only in the flag. PDF/X output turns the default colour profile off, while PDF/A and
            // plain output turn it on. PDF/X is tested first, so a context flagged for both takes
            // the PDF/X branch.
            if (rc.getCreatingPDFXFile())
            {
                if (container != null)
                {
                    container.setupDefaultICCColorSpace(rc);
                }
                rc.setUsingDefaultColorProfile(false);
            }
            else if (rc.getCreatingPDFAFile())
            {
                if (container != null)
                {
                    container.setupDefaultICCColorSpace(rc);
                }
                rc.setUsingDefaultColorProfile(true);
            }
            else
            {
                if (container != null)
                {
                    container.setupDefaultICCColorSpace(rc);
                }
                rc.setUsingDefaultColorProfile(true);
            }
            // Embedded files are produced after the attachments reader has run and before any page
            // content exists.
            if (container != null)
            {
                container.generateEmbeddedFiles();
            }

            // Top-level loop over page sequences and wrappers. The iterator may be null when there
            // are none, and a layout failure stops the remaining sequences.
            intermediateformat.PageSequenceOrPageSequenceWrapperIterator psiter = rc.getIntermediateFormat().getPageSequenceIterator();
            while (psiter != null && psiter.read())
            {
                intermediateformat.IntermediateFormatHeader psheader = psiter.getHeader();
                outputPageSequenceOrPageSequenceWrapper(rc, psheader);
                if (rc.LayoutHasFailed)
                {
                    break;
                }
            }
            // The bookmark tree is read only after the page-sequence loop has finished or has been
            // stopped by a layout failure.
            XMLEventReader[] after_content_readers = {
                new bookmarks.BookmarkTreeReader(),
            };
            for (int i = 0; i < after_content_readers.Length; i++)
            {
                XMLEventReader r = after_content_readers[i];
                r.create(rc);
            }
        }
        /// <summary>
        /// Dispatches one header. A page_sequence is output directly, and a page_sequence_wrapper
        /// is walked recursively, so wrappers may nest to any depth. Any other header type, or a
        /// null header, produces nothing, and a layout failure ends the walk of the current
        /// wrapper's children.
        /// </summary>
        void outputPageSequenceOrPageSequenceWrapper(renderer.RenderingContext rc, intermediateformat.IntermediateFormatHeader header)
        {
            if (header == null)
            {
                return;
            }
            if (header.type == intermediateformat.header_type.page_sequence)
            {
                outputOnePageSequence(rc, header);
            }
            else if (header.type == intermediateformat.header_type.page_sequence_wrapper)
            {
                intermediateformat.PageSequenceOrPageSequenceWrapperIterator psiter = header.getPageSequenceIterator();
                while (psiter != null && psiter.read())
                {
                    intermediateformat.IntermediateFormatHeader f = psiter.getHeader();
                    outputPageSequenceOrPageSequenceWrapper(rc, f);
                    if (rc.LayoutHasFailed)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the map named by DEFAULT_FLOW_MAP_NAME and registers it on the layout master set.
        /// Example: a header flow named sidebar that is not a standard region name adds one
        /// assignment after those for the standard names.
        /// </summary>
        void createDefaultFlowMapIfRequired(renderer.RenderingContext rc)
        {
            //the implied map assigns each flow to the region with the same name
            formattingobjects.FOLayoutMasterSet fomasterset = rc.getLayoutMasterSet();
            ExtendedMap<object, object> flow_maps = fomasterset.getFlowMaps();
            formattingobjects.flowmaps.FOFlowMap default_map = new formattingobjects.flowmaps.FOFlowMap(rc);
            default_map.setProperty(FLOW_MAP_NAME_PROPERTY, DEFAULT_FLOW_MAP_NAME);
            // Records every name that already has an assignment. A flow name repeated in several
            // headers, or equal to a standard region name, therefore yields exactly one
            // assignment.
            ExtendedMap<string, string> covered_names = new ExtendedMap<string, string>();
            //two sources exist: (a) the standard region names :
            for (int i = 0; i < constants.FlowMapRegionNames.names.Length - 0; i++)
            {
                formattingobjects.flowmaps.FOFlowAssignment assignment = createOneFlowmapAssignment(
                    rc,
                    constants.FlowMapRegionNames.names[i],
                    constants.FlowMapRegionNames.names[i]);
                default_map.push_back(assignment);
                covered_names.Add(constants.FlowMapRegionNames.names[i], constants.FlowMapRegionNames.names[i]);

            }
        
            //and (b) the names in the IF header
            intermediateformat.IntermediateFormat ifr = rc.getIntermediateFormat();
            // Headers are taken from the whole intermediate format rather than from one page
            // sequence, so this single implied map serves every sequence that has no
            // flow-map-reference.
            formattingobjects.ExtendedList<object> falusfscHeaders = ifr.getAllFlowAndStaticContentHeaders();
            foreach (intermediateformat.IntermediateFormatHeader f in falusfscHeaders)
            {
                if (!covered_names.ContainsKey(f.flowName))
                {
                    formattingobjects.flowmaps.FOFlowAssignment assignment = createOneFlowmapAssignment(rc, f.flowName, f.flowName);
                    default_map.push_back(assignment);
                    covered_names.Add(f.flowName, f.flowName);
                }
            }
            fomasterset.addFlowMap(default_map);
        }

        /// <summary>
        /// Builds one flow assignment whose source list holds a single flow-name specifier and
        /// whose target list holds a single region-name specifier, with both names set through the
        /// numeric property ids. Both callers in this class pass the same name for flow and region.
        /// </summary>
        formattingobjects.flowmaps.FOFlowAssignment createOneFlowmapAssignment(
                    renderer.RenderingContext rc,
                    string flow_name,
                    string region_name)
        {
            formattingobjects.flowmaps.FOFlowAssignment assignment = new formattingobjects.flowmaps.FOFlowAssignment(rc);
            formattingobjects.flowmaps.FOFlowSourceList sl

                    = new formattingobjects.flowmaps.FOFlowSourceList(rc);
            formattingobjects.flowmaps.FOFlowTargetList tl
                    = new formattingobjects.flowmaps.FOFlowTargetList(rc);
            assignment.setSource(sl);
            assignment.setTarget(tl);
            formattingobjects.flowmaps.FOFlowNameSpecifier fns = new formattingobjects.flowmaps.FOFlowNameSpecifier(rc);
            fns.setProperty(FLOW_NAME_REFERENCE_PROPERTY, flow_name);
            sl.push_back(fns);
            formattingobjects.flowmaps.FORegionNameSpecifier rns = new formattingobjects.flowmaps.FORegionNameSpecifier(rc);
            rns.setProperty(REGION_NAME_REFERENCE_PROPERTY, region_name);
            tl.push_back(rns);
            return assignment;
        }

        /// <summary>
        /// True when the page-sequence header names a flow map; calculateFlowRoutings appends
        /// implicit assignments only when this is false.
        /// </summary>
        bool getFlowMapReferenceWasUsed(intermediateformat.IntermediateFormatHeader psheader)
        {
            if (psheader.flowMapReference == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resolves the flow map for a page sequence: the one its flow-map-reference names, or the
        /// implied map when no reference is given. It throws when the master set has no flow maps
        /// at all, and calculateFlowRoutings treats a null result as an error.
        /// </summary>
        formattingobjects.flowmaps.FOFlowMap getFlowMapForPageSequenceHeader(
            renderer.RenderingContext rc,
            intermediateformat.IntermediateFormatHeader psheader)
        {
            string map_name = psheader.flowMapReference;
            if (map_name == null)
            {
                map_name = DEFAULT_FLOW_MAP_NAME;
            }
            ExtendedMap<object, object> flow_maps = rc.getLayoutMasterSet().getFlowMaps();
            if (flow_maps == null)

            {
                throw new System.Exception("Cannot find flow map for flow-map-reference=\"" + map_name + "\" (no flow maps)");

            }
            formattingobjects.flowmaps.FOFlowMap fm = (formattingobjects.flowmaps.FOFlowMap)flow_maps[map_name];
            return fm;
        }
        /// <summary>
        /// Turns the page sequence's flow map into a list of FlowRouting objects. Each assignment
        /// whose source names a flow or static content present in this sequence becomes one
        /// routing, carrying the target region names and the matching flow headers. Example: an
        /// assignment with sources a and b and targets r1 and r2 yields one routing with headers
        /// for a and b and regions r1 and r2. Sources naming flows absent from the sequence are
        /// skipped.
        /// </summary>
        formattingobjects.ExtendedList<object> calculateFlowRoutings(
            renderer.RenderingContext rc,
            intermediateformat.IntermediateFormatHeader psheader)
        {
            formattingobjects.ExtendedList<object> routings = new formattingobjects.ExtendedList<object>();
            // An empty list, not null, is returned when the sequence has no content iterator, so
            // outputOnePageSequence produces no pages for it.
            intermediateformat.PageSequenceContentIterator psci = rc.getIntermediateFormat().getPageSequenceContentIterator(psheader);
            if (psci == null)
            {
                logging.Logger.getLogger().info("no page-sequence or page-sequence-wrapper elements found");
                return routings;
            }
            psci.read(); //to give the context
            // Computed before the map lookup. When no reference was given, the implied map is used
            // and implicit assignments may be appended below.
            bool fmr_was_used = getFlowMapReferenceWasUsed(psheader);
            formattingobjects.flowmaps.FOFlowMap fm = getFlowMapForPageSequenceHeader(rc, psheader);
            if (fm == null)
            {
                throw new IbexException("Cannot find flow map for page sequence at line " + psheader.lineNumber.ToString());
            }
            //body flows
            formattingobjects.ExtendedList<object> flow_headers = intermediateformat.IntermediateFormat.getFlowHeaders(psheader);
            formattingobjects.ExtendedList<object> flow_names = new formattingobjects.ExtendedList<object>();
            foreach (intermediateformat.IntermediateFormatHeader f in flow_headers)
            {
                flow_names.push_back(f.flowName);
            }
            //static content flows
            formattingobjects.ExtendedList<object> static_content_headers = intermediateformat.IntermediateFormat.getStaticContentHeaders(psheader);
            formattingobjects.ExtendedList<object> static_content_names = new formattingobjects.ExtendedList<object>();

            foreach (intermediateformat.IntermediateFormatHeader f in static_content_headers)
            {
                static_content_names.push_back(f.flowName);
            }
            //names of all flows and static content, regardless of any flow maps
            formattingobjects.ExtendedList<object> flow_assignments = fm.getAssignments();
            // all_assignments starts from the map's own assignments and then receives the implicit
            // assignments appended below.
            formattingobjects.ExtendedList<object> all_assignments = new formattingobjects.ExtendedList<object>(flow_assignments);
            if (!fmr_was_used && flow_names != null)
            {
                //For each flow from page-sequence or page-sequence-wrapper for which the Flow Map does not include a Flow Assignment Step, 
                //the expression level flow assignments list is extended with Flow Assignments constructed as follows:
                //(a)for named flows
                //	The assignment source list consists of only the name of the flow, given as the "flow-name" attribute in "fo:flow" explicitly or as given by the "flow-name" attribute of "fo:declarations" otherwise
                //	The assignment target list consists of the "region-name" of each region where the "flow-name" attribute of "fo:flow" matches the containing color profile region's "flow-name" attribute in the element level flow assignment list in the same page master 
                formattingobjects.ExtendedList<object> all_names = new formattingobjects.ExtendedList<object>(flow_names);
                all_names.add_range(static_content_names);
                // A name gets an implicit name-to-same-name assignment only if it is neither a
                // standard region name nor already mapped. This check keeps a second specifier for
                // the same flow from being created, which would throw in the loop below.
                foreach (string s in all_names)
                {
                    if (!ArrayHelper.contains(constants.FlowMapRegionNames.names, s) && !fm.getMapsThisFlowName(s))
                    {
                        formattingobjects.flowmaps.FOFlowAssignment flow_assignment = new formattingobjects.flowmaps.FOFlowAssignment(rc);
                        formattingobjects.flowmaps.FOFlowSourceList fl_source_list = new formattingobjects.flowmaps.FOFlowSourceList(rc);
                        formattingobjects.flowmaps.FOFlowTargetList fl_target_list = new formattingobjects.flowmaps.FOFlowTargetList(rc);
                        formattingobjects.flowmaps.FOFlowNameSpecifier fns = new formattingobjects.flowmaps.FOFlowNameSpecifier(rc, s);
                        formattingobjects.flowmaps.FORegionNameSpecifier rns = new formattingobjects.flowmaps.FORegionNameSpecifier(rc, s);
                        fl_source_list.push_back(fns);
                        fl_target_list.push_back(rns);
                        flow_assignment.setTarget(fl_target_list).setSource(fl_source_list);
                        all_assignments.push_back(flow_assignment);
                    }
                }
            }
            // With nothing to route, the sequence produces no pages, and an empty list is returned
            // rather than null.
            if (all_assignments == null || all_assignments.size() == 0)
            {
                logging.Logger.getLogger().info("no assignments in flow map, so no content for this page sequence");
                return routings;
            }
            //searching for each
            foreach (formattingobjects.flowmaps.FOFlowAssignment flow_assignment in all_assignments)
            {
                FlowRouting jatom = null;
                formattingobjects.flowmaps.FOFlowSourceList fl_source_list = flow_assignment.getSourceList();
                formattingobjects.flowmaps.FOFlowTargetList fl_target_list = flow_assignment.getTargetList();
                if (fl_source_list == null || fl_target_list == null)
                {
                    continue;
                }
                formattingobjects.ExtendedList<object> flow_name_specifiers = fl_source_list.getFlowNameSpecifiers();
                if (flow_name_specifiers == null || flow_name_specifiers.empty())
                {
                    continue;
                }
                foreach (formattingobjects.flowmaps.FOFlowNameSpecifier fns in flow_name_specifiers)
                {
                    if (!fns.GetHasProperty(FLOW_NAME_REFERENCE_PROPERTY))
                    {
                        logging.Logger.getLogger().info("found a fo:flow-name-specifier with no flow-name-reference");
                        continue;
                    }
                    string flow_name = fns.get(FLOW_NAME_REFERENCE_PROPERTY).getString(fns);

                    // Sources naming flows that this sequence does not contain are ignored without
                    // a message.
                    if (flow_names.Contains(flow_name) || static_content_names.Contains(flow_name))
                    {
                        //are there previous JAtoms with that name?
                        foreach (FlowRouting f in routings)
                        {
                            foreach (intermediateformat.IntermediateFormatHeader c in f.flowHeaders)
                            {
                                if (c.flowName!=null && c.flowName.Equals(flow_name))
                                {
                                    throw new System.Exception(fm.getXMLLocation() + "flow map contains two flow-name-specifiers for the flow \"" + flow_name + "\"");
                                }
                            }
                        }
                        // Target regions are read once, when the routing is created. Specifiers
                        // without a region-name-reference are logged and skipped.
                        if (jatom == null)
                        {
                            jatom = new FlowRouting();
                            routings.push_back(jatom);
                            formattingobjects.ExtendedList<object> rnss = fl_target_list.getRegionNameSpecifiers();
                            if (rnss != null)
                            {
                                foreach (formattingobjects.flowmaps.FORegionNameSpecifier rns in rnss)
                                {
                                    if (!rns.GetHasProperty(REGION_NAME_REFERENCE_PROPERTY))
                                    {
                                        logging.Logger.getLogger().info(fm.getXMLLocation() + "found a fo:region-name-specifier with no region-name-reference");
                                        continue;
                                    }
                                    string region_name = rns.get(REGION_NAME_REFERENCE_PROPERTY).getString(fns);
                                    jatom.addRegionName(region_name);
                                }
                            }
                        }
                        //now to find the correct flow headers
                        intermediateformat.IntermediateFormatHeader flow_header = intermediateformat.IntermediateFormat.getChildFlowHeader(psheader, flow_name);
                        jatom.flowHeaders.push_back(flow_header);
                    }
                }

            }
            if (routings.empty())
            {
                logging.Logger.getLogger().info("no flows mapped to regions for this page sequence");
                return routings;
            }
            // Each routing is first checked to contain only one kind of header; then its type is
            // set from its children. outputOnePageSequence uses that type to split the routings.
            checkFlowsNotStaticAndNormal(routings, flow_names, static_content_names);
            setFlowRoutingTypes(routings, flow_names, static_content_names);

            if (psci != null)
            {
                psci.close();
            }
            return routings;
        }
        /// <summary>
        /// Sets each routing's type according to whether its headers appear among the flow names or
        /// among the static-content names.
        /// </summary>
        void setFlowRoutingTypes(
            formattingobjects.ExtendedList<object> flowRoutings,
            formattingobjects.ExtendedList<object> flowNames,
            formattingobjects.ExtendedList<object> staticContentNames)
        {
            foreach (FlowRouting f in flowRoutings)
            {
                f.setTypeFromChildren(flowNames, staticContentNames);
            }
        }
        void logFlowRoutings(formattingobjects.ExtendedList<object> flowRoutings)
        {
        }
        /// <summary>
        /// Asks each routing to verify that its headers are all of one kind. It runs before
        /// setFlowRoutingTypes, so a mixed routing is checked before a type is chosen.
        /// </summary>
        void checkFlowsNotStaticAndNormal(formattingobjects.ExtendedList<object> flowRoutings,
            formattingobjects.ExtendedList<object> flowNames,
            formattingobjects.ExtendedList<object> staticContentNames)
        {
            foreach (FlowRouting f in flowRoutings)
            {
                f.checkAllChildrenAreOneType(flowNames, staticContentNames);
            }
        }
        /// <summary>
        /// Produces all pages of one page sequence. After routing, and after several early exits
        /// when nothing is mapped, it picks the page master. It then loops one page at a time:
        /// initialise the page, lay out the driving flows, possibly switch the master for the page
        /// position, lay out the other routings, save and advance, insert any parity blank page,
        /// dispose of the page, and carry pending footnotes over to the next page. A trailing blank
        /// page is added when the assembler asks for one.
        /// </summary>
        void outputOnePageSequence(
            renderer.RenderingContext rc,
            intermediateformat.IntermediateFormatHeader psheader)
        {
            rc.setCurrentPageSequenceHeader(psheader);
            formattingobjects.ExtendedList<object> routings = calculateFlowRoutings(rc, psheader);
            if (routings == null || routings.empty())
            {
                return;
            }

            //first, go through the routings and sort into two lists
            formattingobjects.ExtendedList<object> non_static_flow_routings = new formattingobjects.ExtendedList<object>();
            formattingobjects.ExtendedList<object> static_flow_routings = new formattingobjects.ExtendedList<object>();
            // Routings whose type is fo_flow go to static_flow_routings, and all others go to
            // non_static_flow_routings. The first list drives page generation, and the second is
            // laid out on each page after it.
            foreach (FlowRouting jatom in routings)
            {
                if (jatom.type == constants.eFlowRoutingType.fo_flow)
                {
                    static_flow_routings.push_back(jatom);
                }
                else
                {
                    non_static_flow_routings.push_back(jatom);
                }
            }
            // A sequence with no fo_flow routing produces no pages.
            if (static_flow_routings.size() == 0)
            {
                return;
            }
            if (psheader == null || psheader._subheaders == null)
            {
                return;
                //we don't generate content without IF content. 
            }
            //it is possible that no header in the IF is attached to any region mapped from the relevant page sequence.
            formattingobjects.ExtendedList<object> p
                = psheader._subheaders.subset(new collections.SelectorFlowAndStaticContentHeaders());
            // Pages are made only if at least one flow or static-content header exists and the
            // flow map maps at least one of their names.
            if (formattingobjects.ExtendedList<object>.empty(p))
            {
                return;
            }
            formattingobjects.flowmaps.FOFlowMap fm = getFlowMapForPageSequenceHeader(rc, psheader);
            int mapped_count = 0;
            // The loop stops at the first mapped name, so warnings are logged only for unmapped
            // headers met before it, and mapped_count ends as 0 or 1.
            foreach (intermediateformat.IntermediateFormatHeader f in p)
            {
                if(fm.getMapsThisFlowName(f.flowName))
                {
                    mapped_count++;
                    break;
                }
                else
                {
                    logging.Logger.getLogger().warning("the flow with flow-name=\"" + f.flowName + "\" is not mapped to any region");
                }
            }
            if (mapped_count == 0)
            {
                return;
            }

            //now figure out which page master will be needed
            createPageSequenceObject(rc, psheader);
            renderer.Assembler assembler = rc.getAssembler();

            formattingobjects.ExtendedList<object> static_non_leader_flows
                = new formattingobjects.ExtendedList<object>();

            formattingobjects.ExtendedList<object> non_main_static_leader_flows
                = new formattingobjects.ExtendedList<object>();
            formattingobjects.AbstractPageMaster current_apm = rc.getCurrentAbstractPageMaster();

            // Routings with no region map yet are split by whether any of their regions appear in
            // the simple page masters that the current master refers to. Only those that do appear
            // drive the page loop below.
            foreach (FlowRouting jatom in static_flow_routings)
            {
                MapOfRegionsOnCurrentPage map = jatom.getMapOfRegionsOnCurrentPage();
                if (map == null || map.empty())
                {
                    formattingobjects.ExtendedList<object> region_names = jatom.getRegionNames();
                    if (getNoRegionsInFlowRoutingAreInPageMaster(rc, current_apm, region_names))
                    {
                        static_non_leader_flows.push_back(jatom);
                    }
                    else
                    {
                        non_main_static_leader_flows.push_back(jatom);

                    }
                }

            }



            // A page is made while any driving routing has pending blocks or unread content, or
            // while any region still holds pending footnotes or before-floats. Footnotes and
            // floats pushed past the last content therefore still get pages.
            while (anyContentRemainsInAnyFlow(rc, non_main_static_leader_flows) || rc.anyPendingFootnotesOnAnyRegion() || rc.getAnyPendingBeforeFloatsOnAnyRegion())
            {
                if (rc.LayoutHasFailed)
                {
                    break;
                }
                // Each page is built in a fixed order: initialise, lay out the driving flows with
                // marker commits, possibly swap the page master, lay out the other routings, then
                // save.
                assembler.initialiseNewPage();
                logical.LogicalPage new_page = rc.getLogicalPage();
                AreaStack stack = new AreaStack(new_page.getPageViewportArea(), new_page.getPageReferenceArea());
                foreach (FlowRouting jatom in non_main_static_leader_flows)
                {
                    layoutAllRegionsInFlowRouting(stack, rc, jatom, true, false);
                    if (rc.LayoutHasFailed)
                    {
                        break;
                    }
                }
                // Captured before the other routings are laid out, because
                // layoutAllRegionsInFlowRouting resets the last formatting result for every
                // region. The body content's terminating break type is read from this value after
                // saving.
                formatters.FormattingResult fr = rc.getLastFormattingResult();
                // When no driving routing has pending blocks or footnotes and the sequence names a
                // master for this page position, the page's regions are rebuilt from that master
                // and the already formatted areas are moved across.
                if (getPagePositionMeansNewPageMaster(rc, non_main_static_leader_flows))
                {
                    makeNewPageMasterAndRedoContent(rc, non_main_static_leader_flows);
                }
                foreach (FlowRouting jatom in non_static_flow_routings)
                {
                    layoutAllRegionsInFlowRouting(stack, rc, jatom, false, true);
                }
                // Example: with MaxEmptyPagesBeforeException set to 3, the fourth empty page in a
                // row brings the counter to 4, which exceeds 3 and throws. A page with body
                // content resets the run.
                if (rc.Settings.DetectEmptyPages && !rc.LayoutHasFailed)
                {
                    if (new_page.getHasNothingInBodyRegions())
                    {
                        m_sequential_empty_pages++;
                        if (m_sequential_empty_pages > rc.Settings.MaxEmptyPagesBeforeException)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(($"Created more than "));
                            sb.Append(rc.Settings.MaxEmptyPagesBeforeException);
                            sb.Append(($" sequential empty pages "));

                            throw new IbexEmptyPageCountExceededException(sb.ToString());
                        }

                    }
                    else
                    {
                        m_sequential_empty_pages = 0;
                    }
                }
                bool we_are_inserting_blank_page_as_a_result_of_break = false;//this will never be true, really
                // Static content is laid out and the page saved before the page sequence advances,
                // and pages_generated counts the page only after it has been saved.
                assembler.layoutStaticContent().SaveCurrentPage(we_are_inserting_blank_page_as_a_result_of_break).setForcingBlankPage(false, false).advancePageSequence();
                pages_generated++;
                reportProgress(rc);
                logical.LogicalPage my_page = rc.getLogicalPage();
                // A terminating odd-page or even-page break inserts a blank page when the current
                // logical page number already has that parity. Example: break type odd_page with
                // page number 3 gives 3 % 2 == 1, so a blank page is inserted. Other break types
                // never insert one here.
                if (my_page != null && fr != null)
                {
                    bool insert_blank_page = false;
                    int logical_page_number = my_page.getPageNumberLogical();
                    bool is_odd_page = logical_page_number % 2 == 1;
                    if (fr.terminating_break_type == constants.BreakType.odd_page)
                    {
                        if (is_odd_page)
                        {
                            insert_blank_page = true;
                        }
                    }
                    else if (fr.terminating_break_type == constants.BreakType.even_page)
                    {
                        if (!is_odd_page)
                        {
                            insert_blank_page = true;
                        }
                    }
                    if (insert_blank_page)
                    {
                        // The blank page is flagged as last unless the formatting result reports
                        // overflow.
                        bool is_last_page = true;
                        if (fr != null && fr.overflow) { 
                            is_last_page = false;
                        }
                        createBlankPage(rc, assembler, non_main_static_leader_flows, non_static_flow_routings, is_last_page);
                    }

                }
                // The disposing flag is set on the context only around the page's disposal, and
                // the current page is cleared afterwards.
                rc.setDisposing(true);
                my_page.disposeOfCurrentPage();
                rc.disposePage(my_page);
                rc.setDisposing(false);
                rc.setCurrentPage(null);
                // Region maps are cleared so that calculateWhichRegionsAreOnCurrentPage recomputes
                // them against the next page's regions.
                foreach (FlowRouting jatom in routings)
                {
                    jatom.getMapOfRegionsOnCurrentPage().clear();
                }
                // Pending blocks and footnote bodies left over from this page are reparented to
                // the flow of the routing's reader before the next page lays them out.
                foreach (FlowRouting jatom in non_main_static_leader_flows)
                {
                    ps.MultiFlowReader reader = jatom.getMultiFlowReader();
                    if (reader != null)
                    {
                        formattingobjects.AbstractFlowOrStaticContent flow = reader.getFlow();
                        formattingobjects.ExtendedList<object> footnotes_blocks = rc.getPendingBlocks(jatom);
                        if (!formattingobjects.ExtendedList<object>.empty(footnotes_blocks))
                        {
                            reparent(footnotes_blocks, flow);
                        }
                        formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody> footnotes_bodies = rc.getPendingFootnotes(jatom);
                        if (!formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody>.empty(footnotes_bodies))
                        {
                            reparent(footnotes_bodies, flow);
                        }
                    }
                  
                }
                //here we check for any static-content flows which contribute only footnotes, and for which no block is taller than the body area.
                //This step is required to stop an infinite loop between a huge footnote in a footnote-only static flow and the body flow.
                FlowRouting footnotes_only_flow_routing = null;
                // A routing qualifies only when it has no pending blocks and exactly one pending
                // footnote body taller than its containing region's content height, for example
                // 900 against 700. If several routings qualify, the last one in the list wins.
                foreach (FlowRouting f in non_main_static_leader_flows)
                {
                    ps.MultiFlowReader reader = f.getMultiFlowReader();
                    if (reader == null)
                    {
                        continue;
                    }
                    formattingobjects.AbstractFlowOrStaticContent flow = reader.getFlow();
                    formattingobjects.ExtendedList<object> footnotes_blocks = rc.getPendingBlocks(f);
                    if (formattingobjects.ExtendedList<object>.empty(footnotes_blocks))
                    {
                        formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody> footnotes_bodies = rc.getPendingFootnotes(f);
                        if (!formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody>.empty(footnotes_bodies))
                        {
                            if (footnotes_bodies.size() == 1)
                            {
                                object o = footnotes_bodies.first();
                                if (o is formattingobjects.FOFootnoteBody)
                                {
                                    formattingobjects.FOFootnoteBody fb = (formattingobjects.FOFootnoteBody)o;
                                    int pending_footnote_height = fb.content_block_progression_dimension;
                                    regions.FORegion region = fb.getContainingRegion();
                                    if (pending_footnote_height > region.content_block_progression_dimension)
                                    {
                                        footnotes_only_flow_routing = f;
                                    }
                                }
                            }
                        }

                    }
                 
                  
                }
                if (footnotes_only_flow_routing != null)
                {
                    createFootnoteOnlyPages(rc, assembler, footnotes_only_flow_routing, non_static_flow_routings);
                }
                // Example: with MaxPages at 500, every hundredth page is logged and this loop
                // stops once 500 pages exist; a value of zero or less disables the limit. Because
                // the counter spans the whole document, a later sequence may stop after its first
                // page.
                int debug_max_pages = rc.Settings.MaxPages;
                if (debug_max_pages > 0)
                {
                    if (pages_generated < debug_max_pages)
                    {
                        if (pages_generated % 100 == 0)
                        {
                            logging.Logger.getLogger().info("page:" + pages_generated.ToString());
                        }
                    }
                    else
                    {
                        logging.Logger.getLogger().severe("EXCEEDED " + debug_max_pages.ToString() + " pages in debug mode");
                        break;
                    }
                }
            }
            //we might need to add an empty page for forcing or just starting on odd or even
            bool is_blank_page_needed = assembler.getDoWeNeedToInsertBlankPage(psheader);
            if (is_blank_page_needed)
            {
                createBlankPage(rc, assembler, static_flow_routings, non_static_flow_routings, true);
            }
            // Every routing is closed once the sequence's pages are done, including routings that
            // never drove a page.
            if (!formattingobjects.ExtendedList<object>.empty(routings))
            {
                foreach (FlowRouting jatom in routings)
                {
                    jatom.close();
                }
            }
        }
        /// <summary>
        /// Turns the pending footnote bodies of one routing into ordinary pending blocks and lays
        /// them out page after page as body content. Each laid-out region's blocks are then moved
        /// into its footnote reference area. It runs until the routing's pending-block list is
        /// empty or the MaxPages limit is reached.
        /// </summary>
        void createFootnoteOnlyPages(renderer.RenderingContext rc,
            renderer.Assembler assembler,
            FlowRouting flowRouting,
            formattingobjects.ExtendedList<object> staticFlowRoutings)
        {
            formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody> footnote_bodies = rc.getPendingFootnotes(flowRouting);
            formattingobjects.ExtendedList<object> footnote_blocks = new formattingobjects.ExtendedList<object>();
            foreach (object o in footnote_bodies)
            {
                if (o is formattingobjects.FOFootnoteBody)
                {
                    formattingobjects.FOFootnoteBody fb = (formattingobjects.FOFootnoteBody)o;
                    if (fb == null)
                    {
                        continue;
                    }
                    if (fb.getCountOfChildren() > 0)
                    {
                        footnote_blocks.add_range(fb.getChildren());
                    }
                }
            }
            // Footnote bodies are cleared before their children are appended to the pending
            // blocks, so the same content is not queued both as footnote and as block.
            rc.clearPendingFoonotes(flowRouting);
            formattingobjects.ExtendedList<object> pending_blocks = rc.getPendingBlocks(flowRouting);
            pending_blocks.add_range(footnote_blocks);

            while (!pending_blocks.empty())
            {
                assembler.initialiseNewPage();
                logical.LogicalPage new_page = rc.getLogicalPage();
                AreaStack stack = new AreaStack(new_page.getPageViewportArea(), new_page.getPageReferenceArea());
                // Laid out with marker commits and not as static content, so layoutOneRegion moves
                // the pending blocks into each region before rendering.
                formattingobjects.ExtendedList<object> regions_on_this_page =
                    layoutAllRegionsInFlowRouting(stack, rc, flowRouting, true, false);
                foreach (regions.FORegion r in regions_on_this_page)
                {
                    r.moveBlockFromMainToFootnoteReferenceArea();
                }
                // The routings passed as staticFlowRoutings are laid out as static content on
                // every footnote-only page.
                foreach (FlowRouting f in staticFlowRoutings)
                {
                    layoutAllRegionsInFlowRouting(stack, rc, f, false, true);
                }

                assembler.layoutStaticContent().SaveCurrentPage(false).setForcingBlankPage(false, false);
                pages_generated++;
                int debug_max_pages = rc.Settings.MaxPages;
                if (debug_max_pages > 0)
                {
                    if (pages_generated>=debug_max_pages)
                    {
                        logging.Logger.getLogger().severe("EXCEEDED " + debug_max_pages.ToString() + " pages in debug mode");
                        return;
                    }
                }

            }

        }
        /// <summary>
        /// Makes one page with the forcing-blank-page flag set, lays out the routings given in
        /// staticFlowRoutings, saves the page and clears the flag. is_last_page is passed straight
        /// through to the assembler.
        /// </summary>
        void createBlankPage(renderer.RenderingContext rc,
            renderer.Assembler assembler,
            formattingobjects.ExtendedList<object> nonStaticFlowRoutings,
            formattingobjects.ExtendedList<object> staticFlowRoutings,
            bool is_last_page)
        {
            assembler.setForcingBlankPage(true, is_last_page).initialiseNewPage();
            logical.LogicalPage new_page = rc.getLogicalPage();
            AreaStack stack = new AreaStack(new_page.getPageViewportArea(), new_page.getPageReferenceArea());
            foreach (FlowRouting jatom in staticFlowRoutings)
            {
                layoutAllRegionsInFlowRouting(stack, rc, jatom, false, true);
            }
            assembler.layoutStaticContent().SaveCurrentPage(false).setForcingBlankPage(false, false);
        }

        /// <summary>
        /// Detaches each block from its old parent and attaches it to the given flow; an empty list
        /// does nothing. Each element is cast to BlockLevelNode by the foreach.
        /// </summary>
        void reparent(formattingobjects.ExtendedList<object> blocks, formattingobjects.AbstractFlowOrStaticContent flow)
        {
            if(formattingobjects.ExtendedList<object>.empty(blocks))
            {
                return;
            }
            foreach (formattingobjects.BlockLevelNode e in blocks)
            {
                e.clearParent().setParent(flow);
            }
        }
        /// <summary>
        /// Same as the block overload, applied to footnote bodies.
        /// </summary>
        void reparent(formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody> blocks, formattingobjects.AbstractFlowOrStaticContent flow)
        {
            if (formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody>.empty(blocks))
            {
                return;
            }
            foreach (formattingobjects.FOFootnoteBody e in blocks)
            {
                e.clearParent().setParent(flow);
            }
        }

        /// <summary>
        /// Resolves the sequence's master-reference against the layout master set. It throws,
        /// naming the line number, when the attribute, the masters or the named master are missing.
        /// It then resets the master and creates the FOPageSequence that becomes current on the
        /// context. The sequence's count is read before the counter is incremented, so the first
        /// sequence gets the counter's starting value.
        /// </summary>
        void createPageSequenceObject(
            renderer.RenderingContext rc,
            intermediateformat.IntermediateFormatHeader psheader
            )
        {
            //we need to make one of these per page sequence.
            intermediateformat.PageSequenceContentIterator psci = rc.getIntermediateFormat().getPageSequenceContentIterator(psheader);
            psci.read();//to set the context
            ExtendedMap<string, string> atts = psci.getAttributes();
            string name = atts == null ? null : atts.get("master-reference");
            if (name == null)
            {
                throw new System.Exception("line " + psci.getLineNumber().ToString() + " fo:page-sequence-master has no master-reference attribute");
            }
            formattingobjects.StringToPageMasterMap ptplist = rc.getLayoutMasterSet().getPageMasters();
            if (ptplist == null)
            {

                throw new System.Exception("line " + psci.getLineNumber().ToString() + " page-sequence found but there are no page masters");
            }
            if (!ptplist.ContainsKey(name))
            {
                throw new System.Exception("line " + psci.getLineNumber().ToString() + " no page sequence found called " + name);
            }
            formattingobjects.AbstractPageMaster apm = ptplist[name];
            rc.setCurrentAbstractPageMaster(apm);
            if (apm == null)
            {
                throw new System.Exception("line " + psci.getLineNumber().ToString() + " page-sequence has master-reference attribute \"" + name + "\" but there are no page masters with this name");
            }
            apm.reset();
            formattingobjects.FOPageSequence page_sequence = new formattingobjects.FOPageSequence(rc);
            page_sequence.setHeaderOffset(psheader.byte_offset);
            page_sequence.setPageSequenceCountWithinDocument(rc.getPageSequenceCounter());
            rc.incrementPageSequenceCounter();
            rc.setCurrentPageSequence(page_sequence);
            // The fo:page-sequence attributes are applied to the new object, and its format
            // property is recorded against its object number.
            xml.XMLContext xmlc = new xml.XMLContext(psci.getLineNumber());
            page_sequence.setProperties_ZOrder_Parent(atts, xmlc, true);
            rc.recordNumberFormatForPageSequence(page_sequence.getObjectNumber(), page_sequence.get(constants.Ids.FORMAT).getString(page_sequence));
            page_sequence.setAbstractPageMaster(apm);
        }
        /// <summary>
        /// Lays out a routing into each of its regions present on the current page, in the
        /// routing's region-name order, and returns the regions it used. Each region is pushed on
        /// the stack for layoutOneRegion and then post-processed: markers, before-floats, overflow
        /// reports, table fix-ups and bidi. A page break in a region's result ends the loop, so
        /// later regions of the routing stay unfilled on this page.
        /// </summary>
        formattingobjects.ExtendedList<object> layoutAllRegionsInFlowRouting(
                AreaStack stack,
                renderer.RenderingContext rc,
                FlowRouting flow_routing,
                bool commit_markers,
                bool writing_static_content)
        {
            formattingobjects.ExtendedList<object> regions_on_this_page
                    = new formattingobjects.ExtendedList<object>();
            if (rc == null || flow_routing == null)
            {
                return regions_on_this_page;//none
            }
            logical.LogicalPage current_page = rc.getLogicalPage();
            if (current_page == null)
            {
                return regions_on_this_page;//none
            }
            formattingobjects.ExtendedList<object> used_regions = current_page.getUsedRegions();
            
            // Matches region names to this page's used regions. A routing with none of its regions
            // on the page returns an empty list.
            flow_routing.calculateWhichRegionsAreOnCurrentPage(used_regions);
            rc.setCurrentFlowRouting(flow_routing);
            MapOfRegionsOnCurrentPage map_of_regions_on_current_page = flow_routing.getMapOfRegionsOnCurrentPage();
            if (map_of_regions_on_current_page == null || map_of_regions_on_current_page.empty())
            {
                return regions_on_this_page;
            }
            foreach (string s in flow_routing.getRegionNames())
            {
                if (rc.LayoutHasFailed)
                {
                    break;
                }
                regions.FORegion r = (regions.FORegion)map_of_regions_on_current_page.getObject(s);
                if (r == null)
                {
                    logging.Logger.getLogger().info("region " + s + " is not on this page");
                    continue;
                }
                // Cleared so that the break check below sees only this region's result.
                rc.setLastFormattingResult(null);
                stack.push(r);
                regions_on_this_page.push_back(r);
                layoutOneRegion(stack, rc, flow_routing, writing_static_content);
                // Markers are committed only when the caller asks for it and the document uses
                // markers.
                if (commit_markers && rc.getMarkersAreUsedInThisDocument())
                {
                    commitMarkers(rc, r);
                }
                commitBeforeFloats(rc, r, flow_routing);
                reportOverflows(r);
                fixupVariableOrSplitTablesAndStringAligns(rc, r);
                r.applyBidi(rc);
                stack.pop();
                formatters.FormattingResult fr = rc.getLastFormattingResult();
                if (fr != null)
                {
                    if (fr.getIsAPageBreak())
                    {
                        break;
                    }
                }
            }
            return regions_on_this_page;
        }
        /// <summary>
        /// Feeds one region from a routing. For body layout, pending blocks, footnotes and
        /// before-floats carried over from earlier pages are moved into the region first. Then up
        /// to ReadAheadWindow block elements are read from the routing's reader, counting those
        /// already waiting. Body regions and fo_flow routings are rendered at once, while other
        /// regions only record the routing.
        /// </summary>
        void layoutOneRegion(
            AreaStack stack,
            renderer.RenderingContext rc,
            FlowRouting flow_routing,
            bool writing_static_content
            )
        {

            regions.FORegion region = stack.getRegion();

            // Static content gets a new reader on every call and is closed at the end. A body flow
            // keeps one reader across calls and pages.
            if (flow_routing.type == constants.eFlowRoutingType.fo_static_content)
            {
                flow_routing.initialiseReader(true);
            }
            else
            {
                if (flow_routing.getMultiFlowReader() == null)
                {
                    flow_routing.initialiseReader(false);
                }
            }
            renderer.Assembler assembler = rc.getAssembler();
            assembler
                .setCurrentRegionName(region.getName())
                .setCurrentFlowRouting(flow_routing);


            if (!writing_static_content)
            {
                // Each pending list is cleared after its items are moved into the region, so
                // content is not placed twice.
                formattingobjects.ExtendedList<object> blocks = rc.getPendingBlocks(flow_routing);

                if (!formattingobjects.ExtendedList<object>.empty(blocks))
                {
                    region.addUnpositionedNormalBlocks(blocks);
                    blocks.clear();
                }
                formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody> footnotes = rc.getPendingFootnotes(flow_routing);
                if (!formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody>.empty(footnotes))
                {
                    region.addUnpositionedFootnoteBlocks(footnotes);
                    footnotes.clear();
                }


                formattingobjects.ExtendedList<formattingobjects.FOFloat_Before> before_floats = rc.getPendingBeforeFloats(flow_routing);
                if (before_floats != null)
                {
                    region.addUnpositionedBeforeFloats(before_floats);
                    before_floats.clear();

                }

            }

            logical.ObjectWithAttributes[] attribute_sources = { rc.getLogicalPage(), region };
            bool data_is_complete = false;
            ps.MultiFlowReader multi_flow_reader = flow_routing.getMultiFlowReader();
            // The visitor counts block elements in the blocks already waiting and stops once the
            // read-ahead window is full.
            visitors.NodeCountingVisitorWithLetters visitor = new visitors.NodeCountingVisitorWithLetters(rc.Settings.ReadAheadWindow);
            int count_of_block_elements_in_normal_blocks = 0;
            bool need_to_read_block_element_starts = !writing_static_content;
            if (need_to_read_block_element_starts)
            {
                visitor.reset();
                formattingobjects.ExtendedList<formattingobjects.BlockLevelNode> uarr = region.getUnpositionedNormalBlocks();
                if (!formattingobjects.ExtendedList<formattingobjects.BlockLevelNode>.empty(uarr))
                {
                    foreach (formattingobjects.BlockLevelNode j in uarr)
                    {
                        j.accept(visitor);
                        if (visitor.getFinished())
                        {
                            break;
                        }
                    }
                }
                count_of_block_elements_in_normal_blocks = visitor.getCount();
            }

            // Example: a ReadAheadWindow of 100 with 30 elements waiting reads 70 more; if the
            // reader returns fewer than 70, the data is marked complete. Static content asks for
            // int.MaxValue, so any result below that marks it complete.
            int count_to_read_ahead = 0; //to suppress warning
            if (writing_static_content)
            {
                count_to_read_ahead = int.MaxValue;
            }
            else
            {
                count_to_read_ahead = rc.Settings.ReadAheadWindow - count_of_block_elements_in_normal_blocks;
            }

            // When the waiting blocks already fill the window, nothing is read and
            // data_is_complete stays false.
            if (count_to_read_ahead > 0)
            {
                multi_flow_reader.resetElementsStartsReadCount();
                int result = multi_flow_reader.advance(rc, count_to_read_ahead, attribute_sources);
                _elements_read_total += multi_flow_reader.getElementStartsRead();
                if (result < count_to_read_ahead)
                {
                    //this indicates that we won't get any more blocks
                    data_is_complete = true;
                }
                need_to_read_block_element_starts = true;
            }
            else
            {
                need_to_read_block_element_starts = false;//we've already read them because we had to count them
            }
            // Body regions and fo_flow routings are laid out now; other regions keep the routing
            // for later.
            if (flow_routing.type == constants.eFlowRoutingType.fo_flow || region is regions.FORegionBody)
            {
                renderOneBodyRegion(rc, stack, flow_routing, data_is_complete);
            }
            else
            {
                region.setFlowRouting(flow_routing);
            }
            if (flow_routing.type == constants.eFlowRoutingType.fo_static_content)
            {
                flow_routing.close();
            }
        }
        /// <summary>
        /// Asks the intermediate format to remove its temporary file; a null context or a null
        /// format does nothing.
        /// </summary>
        public void deleteTempFile(renderer.RenderingContext rc)
        {
            if (rc != null)
            {
                intermediateformat.IntermediateFormat f = rc.getIntermediateFormat();
                if (f != null)
                {
                    f.deleteTempFile();
                }
            }
        }

        /// <summary>
        /// Records the physical page number on each marker of the current flow or static content
        /// and registers each occurrence with the context. It then walks the region with
        /// MarkerCommitVistor for the same page.
        /// </summary>
        void commitMarkers(renderer.RenderingContext rc, regions.FORegion region)
        {
            int page_number_physical = rc.getLogicalPage().getPageNumberPhysical();
            formattingobjects.AbstractFlowOrStaticContent afosc = rc.getCurrentFlowOrStaticContent();
            if (afosc != null)
            {
                ExtendedMap<object, object> markers = afosc.getMarkers();
                if (markers != null)
                {
                    foreach (KeyValuePair<object, object> s in markers)
                    {
                        // Each value in the marker map is cast to a list whose items are cast to
                        // FOMarker.
                        formattingobjects.ExtendedList<object> e = (formattingobjects.ExtendedList<object>)s.Value;
                        foreach (formattingobjects.FOMarker m in e)
                        {
                            m.updatePlacedPages(page_number_physical);
                            rc.addMarkerOccurrence(afosc, m, page_number_physical);
                        }
                    }
                }
            }
            IVisitor v = new visitors.MarkerCommitVistor(rc, page_number_physical);
            region.accept(v);
        }

        /// <summary>
        /// Hands the routing's pending blocks and footnote bodies to a new PageLayoutManager for
        /// the current logical page. It does nothing when there is no page.
        /// </summary>
        public void renderOneBodyRegion(
            renderer.RenderingContext rc,
            AreaStack stack,
            FlowRouting fr,
            bool data_is_complete)
        {
            logical.LogicalPage lp = rc.getLogicalPage();
            if (lp == null)
            {
                return;
            }
            layout.PageLayoutManager plm = new layout.PageLayoutManager();
            formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody> new_footnote_bodies = rc.getPendingFootnotes(fr);
            formattingobjects.ExtendedList<object> new_blocks = rc.getPendingBlocks(fr);
            logical.LogicalPage true_logical_page = rc.getLogicalPage();
            plm.layoutBodyRegion(rc, stack, true_logical_page, new_blocks, new_footnote_bodies, data_is_complete);
        }
        /// <summary>
        /// True only when no routing has pending footnotes or blocks and the current page sequence
        /// names a master for this page position.
        /// </summary>
        bool getPagePositionMeansNewPageMaster(
            renderer.RenderingContext rc,
            formattingobjects.ExtendedList<object> non_static_flow_routings
            )
        {
            if (rc.getLogicalPage() == null)
            {
                return false;
            }
            foreach (FlowRouting f in non_static_flow_routings)
            {


                formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody> footnotes = rc.getPendingFootnotes(f);
                if (!formattingobjects.ExtendedList<formattingobjects.FOFootnoteBody>.empty(footnotes))
                {
                    return false;
                }
                formattingobjects.ExtendedList<object> blocks = rc.getPendingBlocks(f);
                if (!formattingobjects.ExtendedList<object>.empty(blocks))
                {
                    return false;
                }

            }
            formattingobjects.FOPageSequence psq = rc.getCurrentPageSequence();
            string master_name = getFirstOrOnlyMasterName(rc);
            if (master_name != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// On logical page 1 an only-page layout name is preferred. Otherwise, or when there is
        /// none, the last-page layout name is looked up with the first-page flag passed along.
        /// </summary>
        string getFirstOrOnlyMasterName(renderer.RenderingContext rc)
        {
            formattingobjects.FOPageSequence psq = rc.getCurrentPageSequence();
            bool now_on_first_page = getNowOnFirstPage(rc);
            if (now_on_first_page)
            {
                string name = psq.getNameOfPagePositionOnlyLayout();
                if (name != null)
                {
                    return name;
                }
            }
            string apm = psq.getNameOfPagePositionLastLayout(now_on_first_page);
            return apm;
        }
        /// <summary>
        /// True when a page exists and the logical page number is 1.
        /// </summary>
        bool getNowOnFirstPage(renderer.RenderingContext rc)
        {
            bool now_on_first_page = false;
            if (rc.getLogicalPage() != null && rc.getPageNumberLogical() == 1)
            {
                now_on_first_page = true;
            }
            return now_on_first_page;
        }
        /// <summary>
        /// Swaps the current page's regions for those of the named master without reformatting
        /// content. Span reference areas from body main areas and footnote areas, and the footnote
        /// heights, are saved by region name. The regions are then recreated, and the saved areas
        /// are reparented into the body region of the same name in the new layout.
        /// </summary>
        void reformatForPagePosition(renderer.RenderingContext rc,
            string name_of_layout
            )
        {
            logical.LogicalPage lp = rc.getLogicalPage();
            formattingobjects.ExtendedList<object> used_regions = lp.getUsedRegions();
            if (formattingobjects.ExtendedList<object>.empty(used_regions))
            {
                return;
            }
            //we make copies of lists of already-formatted SRAs for body regions and footnote regions and reattach them to the
            //regions from the new master.
            ExtendedMap<object, object> srasByRegionName = new ExtendedMap<object, object>();
            ExtendedMap<object, object> footnoteSrasByRegionName = new ExtendedMap<object, object>();
            ExtendedMap<string, int> footnote_heights = new ExtendedMap<string, int>();
            formattingobjects.ExtendedList<object> body_regions
                = used_regions.subset(new collections.SelectorBodyRegions());
            foreach (regions.FORegion r in body_regions)
            {
                string name = r.getName();
                regions.MainReferenceArea mra = r.getMainReferenceArea();
                regions.FootnoteReferenceArea fra = r.getFootnoteReferenceArea();
                if (mra != null)
                {
                    formattingobjects.ExtendedList<object> sras = mra.getSRAs();
                    if (!formattingobjects.ExtendedList<object>.empty(sras))
                    {
                        srasByRegionName.Add(name, sras);
                    }
                }
                if (fra != null)
                {
                    // Footnote heights are saved even when there are no footnote areas, so the new
                    // region reserves the same footnote space.
                    footnote_heights.Add(name, fra.allocation_block_progression_dimension);
                    formattingobjects.ExtendedList<object> sras = fra.getSRAs();
                    if (!formattingobjects.ExtendedList<object>.empty(sras))
                    {
                        footnoteSrasByRegionName.Add(name, sras);
                    }
                }
            }
            formattingobjects.FOPageSequence current_page_sequence = rc.getCurrentPageSequence();
            lp.recreateRegions(rc, current_page_sequence, name_of_layout);
            // Runs over regions that had main-area SRAs. A name with no body region in the new
            // layout drops its saved areas.
            foreach (KeyValuePair<object, object> pair in srasByRegionName)
            {
                string name = (string)pair.Key;
                formattingobjects.ExtendedList<object> sras = (formattingobjects.ExtendedList<object>)pair.Value;
                formattingobjects.ExtendedList<object> footsras = (formattingobjects.ExtendedList<object>)footnoteSrasByRegionName.getObject(name);
                regions.FORegion new_match = lp.getBodyRegion(name);
                if (new_match != null)
                {
                    regions.MainReferenceArea new_mra = new_match.getMainReferenceArea();
                    if (new_mra != null && !formattingobjects.ExtendedList<object>.empty(sras))
                    {
                        foreach (regions.SpanReferenceArea s in sras)
                        {
                            s.setParent(new_mra);
                            new_mra.push_back(s);
                        }
                    }
                    regions.FootnoteReferenceArea new_fra = new_match.getFootnoteReferenceArea();
                    if (new_fra != null)
                    {
                        if (footnote_heights.ContainsKey(name))
                        {
                            int ah = footnote_heights.get(name);
                            new_fra.allocation_block_progression_dimension = ah;
                            new_fra.content_block_progression_dimension = ah;
                            // The footnote area sits at the bottom of the region. Example: a
                            // region content height of 720 and a footnote height of 120 give a top
                            // offset of 600.
                            new_fra.allocation_offset_top_edge = new_match.content_block_progression_dimension - ah;
                        }
                        if (!formattingobjects.ExtendedList<object>.empty(footsras))
                        {

                            foreach (regions.SpanReferenceArea s in footsras)
                            {
                                s.setParent(new_fra);
                                new_fra.push_back(s);
                            }
                        }

                    }
                }
            }

        }
        /// <summary>
        /// Rebuilds the current page's regions from the master chosen for this page position, if
        /// one exists.
        /// </summary>
        void makeNewPageMasterAndRedoContent(renderer.RenderingContext rc, formattingobjects.ExtendedList<object> non_static_flow_routings)
        {
            string name = getFirstOrOnlyMasterName(rc);
            if (name != null)
            {
                reformatForPagePosition(rc, name);
            }
        }
        /// <summary>
        /// Before-floats whose anchors were positioned in the region are appended to the routing's
        /// pending before-floats. layoutOneRegion moves them into the next region filled for that
        /// routing.
        /// </summary>
        void commitBeforeFloats(renderer.RenderingContext rc, regions.FORegion region, FlowRouting flow_routing)
        {
            formattingobjects.ExtendedList<formattingobjects.FOFloat_Before> flynns = new formattingobjects.ExtendedList<formattingobjects.FOFloat_Before>();
            IVisitor v = new visitors.FindPositionedBeforeFloatAnchors(rc, flynns);
            region.accept(v);
            if (!formattingobjects.ExtendedList<formattingobjects.FOFloat_Before>.empty(flynns))
            {

                formattingobjects.ExtendedList<formattingobjects.FOFloat_Before> before_floats = rc.getPendingBeforeFloats(flow_routing);
                before_floats.add_range(flynns);
            }
        }
        /// <summary>
        /// Finds tables in the region with FindVariableAndSplitTables. Tables in the first list
        /// have their header, body and footer repositioned, and those in the second have string
        /// column alignment applied.
        /// </summary>
        void fixupVariableOrSplitTablesAndStringAligns(renderer.RenderingContext rc, regions.FORegion region)
        {
            formattingobjects.ExtendedList<object> vtaples = new formattingobjects.ExtendedList<object>();
            formattingobjects.ExtendedList<object> staples = new formattingobjects.ExtendedList<object>();
            IVisitor v = new visitors.FindVariableAndSplitTables(rc, vtaples, staples);
            region.accept(v);
            foreach (FOTable taple in vtaples)
            {
                taple.repositionHeaderBodiesAndFooter();
            }
            foreach (formattingobjects.tables.FOTable taple in staples)
            {
                taple.applyStringColumnAligns();
            }
        }
        /// <summary>
        /// Walks the region with OverflowReportingVisitor.
        /// </summary>
        void reportOverflows(regions.FORegion region)
        {
            IVisitor v = new visitors.OverflowReportingVisitor();
            region.accept(v);
        }
        /// <summary>
        /// Variant that skips routings in bad_frs. It returns false as soon as a routing with
        /// pending blocks has none of its regions in the current simple page master, or when there
        /// is no such master. Otherwise it reports remaining content as the two-argument form does.
        /// </summary>
        bool anyContentRemainsInAnyFlow(
            renderer.RenderingContext rc,
            formattingobjects.ExtendedList<object> non_static_flow_routings,
            formattingobjects.ExtendedList<object> bad_frs)
        {
            foreach (FlowRouting f in non_static_flow_routings)
            {
                if (bad_frs.contains(f))
                {
                    continue;
                }
                formattingobjects.ExtendedList<object> blocks = rc.getPendingBlocks(f);
                if (!formattingobjects.ExtendedList<object>.empty(blocks))
                {
                    bool this_new_region_was_found = false;

                    formattingobjects.FOSimplePageMaster psm = rc.getCurrentSimplePageMaster();
                    formattingobjects.ExtendedList<object> rns = f.getRegionNames();
                    if (psm != null)
                    {
                        //a region might already be gone from a Current Simple Page Master
                        if (!formattingobjects.ExtendedList<object>.empty(rns))
                        {
                            foreach (string s in rns)
                            {
                                if (psm.getContainsRegion(s))
                                {
                                    this_new_region_was_found = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!this_new_region_was_found)
                    {
                        return false;
                    }
                }
                if (!formattingobjects.ExtendedList<object>.empty(blocks))
                {
                    return true;
                }
                if (f.getMultiFlowReader() == null)
                {
                    f.initialiseReader(false);
                }
                if (!f.getMultiFlowReader().getCompleted())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when any routing has pending blocks or a reader that has not completed. A routing
        /// with no reader has one created here before the check.
        /// </summary>
        bool anyContentRemainsInAnyFlow(
            renderer.RenderingContext rc,
            formattingobjects.ExtendedList<object> good_non_static_flow_routings)
        {
            formattingobjects.FOSimplePageMaster psm = rc.getCurrentSimplePageMaster();
            foreach (FlowRouting f in good_non_static_flow_routings)
            {
                formattingobjects.ExtendedList<object> blocks = rc.getPendingBlocks(f);
                if (!formattingobjects.ExtendedList<object>.empty(blocks))
                {
                    bool this_new_region_was_found = false;


                    formattingobjects.ExtendedList<object> rns = f.getRegionNames();
                    if (psm != null)
                    {
                        //a region might already be gone from a Current Simple Page Master
                        if (!formattingobjects.ExtendedList<object>.empty(rns))
                        {
                            foreach (string s in rns)
                            {
                                if (psm.getContainsRegion(s))
                                {
                                    this_new_region_was_found = true;
                                    break;
                                }
                            }
                        }
                    }


                }
                if (!formattingobjects.ExtendedList<object>.empty(blocks))
                {
                    return true;
                }
                if (f.getMultiFlowReader() == null)
                {
                    f.initialiseReader(false);
                }
                if (!f.getMultiFlowReader().getCompleted())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when none of the routing's region names occurs in any simple page master named by
        /// the current page master, or when either name list is empty. Example: routing regions
        /// [side] against masters holding [body, side] give false.
        /// </summary>
        bool getNoRegionsInFlowRoutingAreInPageMaster(
            renderer.RenderingContext rc,
            formattingobjects.AbstractPageMaster current_page_master,
            formattingobjects.ExtendedList<object> region_names_in_fr)
        {
            if (formattingobjects.ExtendedList<object>.empty(region_names_in_fr))
            {
                return true;
            }
            formattingobjects.ExtendedList<object> names_of_master_names
                = current_page_master.getAllSinglePageMasterNames();
            if (formattingobjects.ExtendedList<object>.empty(names_of_master_names))
            {
                return true;
            }
            //get a list of region names in all of the simple page masters in this complex page master
            formattingobjects.ExtendedList<object> region_names_in_apm
                = new formattingobjects.ExtendedList<object>();
            formattingobjects.FOLayoutMasterSet fomasterset = rc.getLayoutMasterSet();
            formattingobjects.StringToPageMasterMap psms = fomasterset.getPageMasters();
            foreach (string s in names_of_master_names)
            {
                formattingobjects.AbstractPageMaster apm = null;
                if (psms.ContainsKey(s))
                {
                    apm = psms.get(s);
                }
                if (apm is formattingobjects.FOSimplePageMaster)
                {
                    formattingobjects.FOSimplePageMaster psm = (formattingobjects.FOSimplePageMaster)apm;
                    psm.getAllRegionNames(region_names_in_apm);
                }
            }
            foreach (string s in region_names_in_fr)
            {
                if (region_names_in_apm.contains(s))
                {
                    //there is no problem: at least one region name is in both
                    return false;
                }
            }
            //if we get here, it must be because no regions exist in both
            return true;
        }

        /// <summary>
        /// Running total of element starts read by layoutOneRegion across the document.
        /// </summary>
        int _elements_read_total = 0;

        /// <summary>
        /// Last percentage and page count reported to the progress callback, used to throttle
        /// reports.
        /// </summary>
        float _pages_generated_at_last_progress_report_percentage;
        int _pages_generated_at_last_progress_report;

        /// <summary>
        /// Reports the share of block elements written so far to the progress callback, as a
        /// percentage clamped to 100. A report is made only after more than 10 pages, only when
        /// pages have been added since the last report, and only when the percentage has grown by
        /// more than one point. Example: 500 of 2000 elements gives 25; with 23.5 reported last, 24
        /// &gt; 23.5, so 25 is sent.
        /// </summary>
        void reportProgress(renderer.RenderingContext rc)
        {
            IProgressCallback cb = rc.getProgressCallback();
            if (cb == null)
            {
                return;
            }
            intermediateformat.IntermediateFormat intermediate_file = rc.getIntermediateFormat();
            if (intermediate_file == null)
            {
                return;
            }
            // Nothing is reported when the document has no block elements, which also keeps the
            // division below from dividing by zero.
            float total_block_elements_in_doc = (float)intermediate_file.getCountOfBlockElementsInPageSequences();
            if (total_block_elements_in_doc<1)
            {
                return;
            }
            float p = 100f*rc.getBlockElementsWrittenCount()/ total_block_elements_in_doc;
            if (pages_generated > _pages_generated_at_last_progress_report && pages_generated>10 &&
                p!=0)
            {
                p = Math.Min(p, 100);
                if (p - 1 > _pages_generated_at_last_progress_report_percentage)
                {
                    _pages_generated_at_last_progress_report_percentage = p;
                    cb.Report(p);
                    _pages_generated_at_last_progress_report = pages_generated;
                }

            }
        }
    }
}
