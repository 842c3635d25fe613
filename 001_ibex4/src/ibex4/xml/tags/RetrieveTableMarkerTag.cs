using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects.tableandcaption;
using ibex4.formattingobjects.tables;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.reading.ps;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.visitors;
using System;

namespace ibex4.xml.tags
{
    /**
     * This tag is not a standard XSL-FO tag.  If a retrieve-marker appears in a 
     * table, the retrieve-marker-within=table has to be used.   It has 3 attributes
     * and all attributes are required:
     * <ul>
     * <li>retrieve-class-name - the class name to search the table for
     * <li>retrieve-boundary-within-table - the scope of the search.  Values include
     * "page", "table" or "table-fragment"
     * <li>retrieve-position-within-table - - the first or last marker to use within
     * the scope
     * </ul>
     * 
     * Example:
     * 
     * <retrieve-table-marker retrieve-class-name="headertext"
     * retrieve-boundary-within-table="table"
     * retrieve-position-within-table="first-starting"/>
     * 
     */

    class RetrieveTableMarkerTag : Tag
    {


        /// <summary>
        /// Builds a fresh fragment for the current position by walking the whole table with a
        /// FragmentUpdateVistor. The header/footer row limit may be null.
        /// </summary>
        private TableFragment makeNewFragment(FOTable table, FOTableRow last_row_for_markers)
        {
            TableFragment fragment = new TableFragment();
            FragmentUpdateVistor fuv = new FragmentUpdateVistor(fragment, last_row_for_markers);
            table.accept(fuv);
            return fragment;
        }


        /// <summary>
        /// Resolves the attributes, gathers the fragments allowed by the boundary and picks one
        /// marker by position. That marker's content is then replayed from the intermediate format.
        /// Outside a table, or without a class name, it only logs at info and returns. Nothing is
        /// pushed on the context here.
        /// </summary>
        public override void start(RenderingContext rc, XMLContext context, ExtendedMap<String, String> attrs)
        {

            /*
             * Check to see if we are inside a table
             */
            FOTable table = context.getContainingTable();
            if (table == null)
            {
                Logger.getLogger().info(
                        "found a retrieve-table-marker not contained in a table");
                return;
            }


            if (attrs != null)
            {
                // These are the attribute names from retrieve-marker. They are only reported and
                // never used as a fallback.
                if (attrs.ContainsKey("retrieve-position"))
                {
                    Logger.getLogger()
                            .info("retrieve-table-marker has retrieve-position attribute, should be retrieve-position-within-table");
                }

                if (attrs.ContainsKey("retrieve-boundary"))
                {
                    Logger.getLogger()
                            .info("retrieve-table-marker has retrieve-boundary attribute, should be retrieve-boundary-within-table");
                }
            }

            FOTableRow last_row_for_markers = null;
            // A last row is passed on only inside a table header or footer. Elsewhere it stays
            // null.
            FOTableHeaderOrFooter container_header_footer = context.getContainingTableHeaderOrFooter();
            if (container_header_footer != null)
            {
                last_row_for_markers = container_header_footer.getLastRowForMarkers();
            }

            TableFragment fragment = makeNewFragment(table, last_row_for_markers);


            // Defaults are boundary "table" and position "first-starting". An attribute replaces
            // its default only on an exact match with a known constant. Anything else, including
            // an absent attribute (logged as ''), is logged at info and the default is kept.
            String retrieveBoundaryWithinTable = RetrieveBoundaryWithinTableConstants.TABLE;
            String retrievePositionWithinTable = RetrievePositionWithinTableConstants.FIRST_STARTING;


            // With a null or empty attrs map the defaults are kept and nothing is logged.
            if (attrs != null && !attrs.empty())
            {
                String rbwt = attrs.get(Ids.names[(int)Ids.Ids_retrieve_boundary_within_table]);

                if (RetrieveBoundaryWithinTableConstants.TABLE.Equals(rbwt))
                {
                    retrieveBoundaryWithinTable = rbwt;
                }
                else
                    if (RetrieveBoundaryWithinTableConstants.TABLE_FRAGMENT.Equals(rbwt))
                {
                    retrieveBoundaryWithinTable = rbwt;
                }
                else
                        if (RetrieveBoundaryWithinTableConstants.PAGE.Equals(rbwt))
                {
                    retrieveBoundaryWithinTable = rbwt;
                }
                else
                {
                    Logger.getLogger()
                            .info("retrieve-boundary-within-table has invalid value '"
                                    + rbwt + "'");
                }

                rbwt = attrs.get(Ids.names[(int)Ids.Ids_retrieve_position_within_table]);

                if (RetrievePositionWithinTableConstants.FIRST_STARTING.Equals(rbwt))
                {
                    retrievePositionWithinTable = rbwt;
                }
                else
                        if (RetrievePositionWithinTableConstants.FIRST_INCLUDING_CARRYOVER.Equals(rbwt))
                {
                    retrievePositionWithinTable = rbwt;
                }
                else
                            if (RetrievePositionWithinTableConstants.LAST_STARTING.Equals(rbwt))
                {
                    retrievePositionWithinTable = rbwt;
                }
                else
                                if (RetrievePositionWithinTableConstants.LAST_ENDING.Equals(rbwt))
                {
                    retrievePositionWithinTable = rbwt;
                }
                else
                {
                    Logger.getLogger()
                            .info("retrieve-position-within-table has invalid value '"
                                    + rbwt + "'");
                }
            }

            /*
             * Now go and find the boundaries.  Starting with the smallest, i.e.
             * a table fragment.   Keep making the boundary larger until we reach the
             * end of the table.
             */

            ExtendedList<Object> non_primary_fragment = null; // Case 1

            // The table-fragment boundary leaves non_primary_fragment null, so only the fragment
            // built above is searched.
            if ("table-fragment".Equals(retrieveBoundaryWithinTable))
            {
                // Nothing to do this is the default
            }
            else if ("page".Equals(retrieveBoundaryWithinTable))
            {

                // Case 2 Add all fragments on this page
                ExtendedList<Object> fragments = rc.getTableFragmentsForTableId(table.getTableId());
                // The page boundary keeps only this table's recorded fragments whose page_no
                // equals the current physical page. If none match, the list stays null.
                int physical_page_no = rc.getPageNumberPhysical();
                if (!ExtendedList<Object>.empty(fragments))
                {
                    foreach( TableFragment f in fragments)
                    {
                        if (f.page_no == physical_page_no)
                        {
                            if (non_primary_fragment == null)
                            {
                                non_primary_fragment = new ExtendedList<Object>();
                            }
                            non_primary_fragment.push_back(f);
                        }
                    }

                }
            }
            else if ("table".Equals(retrieveBoundaryWithinTable))
            {
                // Case 3 Add all fragments on all pages
                non_primary_fragment = rc
                        .getTableFragmentsForTableId(table.getTableId());
            }

            /*
             * Now things get complex.  First, is this a -first or -last fragment?
             * The I.E. approach seems to be that if we are looking for a -last fragment, and
             * we don't find one on the first fragment, we then go to the *next* fragment.
             * It might make more sense to go to the *last* fragment found at this point or
             * something else but, for now try to match the I.E. behavior.
             * 
             * Various specs give inconsistent algorithms for how to do this.   They are
             * implemented here top have I.E. compatible semantics
             */

            String markerClassNameToSearchFor = attrs != null ? attrs.get(Ids.names[(int)Ids.Ids_retrieve_class_name]) : null;
            // Checked after the fragments are gathered. With a null or empty class name nothing is
            // looked up and no content is produced.
            if (StringHelper.empty(markerClassNameToSearchFor))
            {
                Logger.getLogger().info("retrieve-table-marker has no retrieve-class-name attribute");
                return;
            }


            FOMarker marker = null;

            // The first two tests form an if/else-if pair and the last two are separate ifs. The
            // position holds exactly one value, so at most one lookup runs.
            if (RetrievePositionWithinTableConstants.FIRST_STARTING.Equals(retrievePositionWithinTable))
            {
                marker = this.getFirstStarting(markerClassNameToSearchFor, fragment, non_primary_fragment);
            }
            else if (RetrievePositionWithinTableConstants.FIRST_INCLUDING_CARRYOVER.Equals(retrievePositionWithinTable))
            {
                marker = getFirstIncludingCarryover(markerClassNameToSearchFor, fragment, non_primary_fragment); ;
            }
            if (RetrievePositionWithinTableConstants.LAST_STARTING.Equals(retrievePositionWithinTable))
            {
                marker = getLastStarting(markerClassNameToSearchFor, fragment, non_primary_fragment); ;
            }
            if (RetrievePositionWithinTableConstants.LAST_ENDING.Equals(retrievePositionWithinTable))
            {
                marker = getLastEnding(markerClassNameToSearchFor, fragment, non_primary_fragment);
            }

            // No matching marker in scope means the tag emits nothing.
            if (marker == null)
            {
                return;
            }

            long offset = marker.getByteOffset();
            // Same replay as retrieve-marker. Offsets of 0 or below are skipped, and the iterator
            // is closed even without a flow reader.
            if (offset > 0)
            {
                IntermediateFormat iF = rc.getIntermediateFormat();
                MarkerIterator mItr = new MarkerIterator(iF, offset, iF.getTempFileFullPath());
                FlowReader flowReader = context.flow_reader;
                if (flowReader != null)
                {
                    flowReader.advance(rc, context, mItr, true);
                }
                mItr.close();
            }
        }


        /// <summary>
        /// start() itself pushes nothing on the context, so there is nothing to pop.
        /// </summary>
        public override void end(RenderingContext rc, XMLContext context)
        {

        }


        /// <summary>
        /// Preference order: first, in the current fragment, the first marker flagged is_first,
        /// else that fragment's first marker of the class. Only if the current fragment has none,
        /// take the LAST marker of the nearest non-empty fragment, scanning the list from its end.
        /// Example: fragments [A, B], the current one has none, and B holds m1, m2, so m2 is
        /// returned. Returns null if nothing matches.
        /// </summary>
        private FOMarker getFirstStarting(String class_name, TableFragment primary_retrieve_scope_fragment, ExtendedList<Object> non_primary_fragments)
        {

            ExtendedList<MarkerInfo> markersFoundInHeaderFooter = primary_retrieve_scope_fragment.getMarkersForClassName(class_name);
            if (markersFoundInHeaderFooter != null)
            {
                foreach(MarkerInfo mi in markersFoundInHeaderFooter)
                {
                    if (mi.is_first)
                    {
                        return mi.marker;
                    }
                }
            }


            // An empty, not just a null, list for the current fragment also falls through to the
            // other fragments.
            if (markersFoundInHeaderFooter != null && !markersFoundInHeaderFooter.empty())
            {

                MarkerInfo marker = markersFoundInHeaderFooter.first();
                return marker.marker;

            }
            else
            {
                if (!ExtendedList<Object>.empty(non_primary_fragments))
                {
                    /*
                     * First, scan each fragment starting with the last fragment and
                     * scanning backwards
                     */

                    for (int i = non_primary_fragments.size() - 1; i >= 0; i--)
                    {
                        TableFragment fragment = (TableFragment)non_primary_fragments.getAt(i);
                        ExtendedList<MarkerInfo> markers_on_fragment = fragment.getMarkersForClassName(class_name);
                        if (!ExtendedList<MarkerInfo>.empty(markers_on_fragment))
                        {
                            // Note we take the LAST marker here.
                            MarkerInfo marker = markers_on_fragment.last();
                            return marker.marker;
                        }
                    }
                }
                return null; // Found nothing

            }
        }

        /// <summary>
        /// combine() puts the current fragment last, and reversing the list makes it first. So [F1,
        /// F2] plus P is searched as P, F2, F1. Pass one returns the last marker flagged is_last in
        /// the nearest fragment that has one. Pass two takes the last marker of the nearest
        /// non-empty fragment.
        /// </summary>
        private FOMarker getLastEnding(String class_name, TableFragment primary_retrieve_scope_fragment, ExtendedList<Object> non_primary_fragments)
        {
            
            ExtendedList<Object> l = combine(primary_retrieve_scope_fragment, non_primary_fragments).reversed();
            foreach(TableFragment fragment in l)
            {
                ExtendedList<MarkerInfo> markers = fragment.getMarkersForClassName(class_name);
                if (!ExtendedList<MarkerInfo>.empty(markers))
                {
                    foreach(MarkerInfo mi in markers.reversed())
                    {
                        if (mi.is_last)
                        {
                            return mi.marker;
                        }
                    }
                }
            }
            foreach(TableFragment fragment in l)
            {
                ExtendedList<MarkerInfo> markers_on_fragment = fragment.getMarkersForClassName(class_name);
                if (!ExtendedList<MarkerInfo>.empty(markers_on_fragment))
                {
                    MarkerInfo marker = markers_on_fragment.last();
                    return marker.marker;
                }
            }


            return null; // Found nothing
        }



        /// <summary>
        /// Returns a new list: the non-primary fragments in their order, then the primary fragment.
        /// A null or empty non-primary list gives just [primary].
        /// </summary>
        ExtendedList<Object> combine(TableFragment primary_retrieve_scope_fragment, ExtendedList<Object> non_primary_fragments)
        {
            ExtendedList<Object> l = new ExtendedList<Object>();
            if (!ExtendedList<Object>.empty(non_primary_fragments))
            {
                l.add_range(non_primary_fragments);
            }
            l.push_back(primary_retrieve_scope_fragment);

            return l;
        }


        /*
	     * Note: spec says this gets the first marker in the table whether it is
	     * currently showing or not, hence 'including_carryover'. This case requires
	     * be able to look at all fragments on the page, hence the subclasses of the
	     * FlowReader used here.
	     * 
	     */

        private FOMarker getFirstIncludingCarryover(String class_name, TableFragment primary_retrieve_scope_fragment, ExtendedList<Object> non_primary_fragments)
        {
           

            // The current fragment's first marker of the class wins outright. Failing that, the
            // reversed combined list is scanned. It begins with the current fragment again,
            // already known empty, and returns the last marker of the nearest non-empty fragment.
            ExtendedList<MarkerInfo> markers_on_fragment = primary_retrieve_scope_fragment.getMarkersForClassName(class_name);
            if (!ExtendedList<MarkerInfo>.empty(markers_on_fragment))
            {
                // In this case we take the FIRST marker we find
                MarkerInfo marker = markers_on_fragment.first();
                return marker.marker;
            }

            /*
             * Now scan previous fragments, for the last marker on that page
             */
            ExtendedList<Object> l = combine(primary_retrieve_scope_fragment, non_primary_fragments).reversed();
            foreach(TableFragment fragment in l)
            {
                ExtendedList<MarkerInfo> markers = fragment.getMarkersForClassName(class_name);
                if (!ExtendedList<MarkerInfo>.empty(markers))
                {
                    MarkerInfo marker = markers.last();
                    return marker.marker;
                }
            }


            return null; // Found nothing
        }


        /// <summary>
        /// Same two-pass shape and order as getLastEnding. The difference is that pass one looks
        /// for the last marker flagged is_first instead of is_last.
        /// </summary>
        private FOMarker getLastStarting(String class_name, TableFragment primary_retrieve_scope_fragment, ExtendedList<Object> non_primary_fragments)
        {

            ExtendedList<Object> l = combine(primary_retrieve_scope_fragment, non_primary_fragments).reversed();
            foreach(TableFragment fragment in l)
            {
                ExtendedList<MarkerInfo> markers = fragment.getMarkersForClassName(class_name);
                if (!ExtendedList<MarkerInfo>.empty(markers))
                {
                    foreach(MarkerInfo mi in markers.reversed())
                    {
                        if (mi.is_first)
                        {
                            return mi.marker;
                        }
                    }
                }
            }
            foreach(TableFragment fragment in l)
            {

                ExtendedList<MarkerInfo> markers_on_fragment = fragment.getMarkersForClassName(class_name);
                if (!ExtendedList<MarkerInfo>.empty(markers_on_fragment))
                {
                    MarkerInfo marker = markers_on_fragment.last();
                    return marker.marker;
                }
            }
            return null; // Found nothing
        }
    }
}
