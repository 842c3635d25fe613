/*
 * Gathers the index key references of one page citation list and rewrites their cited pages into
 * output form, dropping duplicates, joining consecutive pages into ranges and splitting two-page
 * ranges back into single pages. Pages are added with addPageReference and numbered by
 * setIndexKeyReferenceNumbers. One of the two mergePagesAcrossIndexKeyReferences methods then
 * flattens them into _merged_page_references, which StepB_MergeSequentialPageNumbers regroups and
 * replaces. The CitedPage objects are shared with the IndexKeyReference lists and are altered in
 * place.
 */
using System;

using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.utils.helpers;
using ibex4.utils;
using ibex4.interfaces;

using System.Collections; // for a non linq sort
using System.Collections.Generic;
using ibex4.constants;

namespace ibex4.indexing
{
    /**
     * orders the index page citation list
     * mangles its contents to imlement the output style required
     */
    class IndexPageCitationList
    {
        private ExtendedList<Object> _page_references = new ExtendedList<Object>();
        /// <summary>
        /// A flat CitedPage list, filled by a mergePagesAcrossIndexKeyReferences method and
        /// rebuilt, sorted by page, after each per-class pass of StepB_MergeSequentialPageNumbers.
        /// </summary>
        private ExtendedList<Object> _merged_page_references = new ExtendedList<Object>();
        /**
         * Contains a list of pages per key_class.
         * This can contain things like unsorted pages or
         * tag/ranges of untagged/ranges
         * it is used when removing duplicate baggage.
         */
        public ExtendedMap<Object, Object> _ranges_by_index_class = new ExtendedMap<Object, Object>();


        public void Collate (FOIndexPageCitationList fo) {
        }



        /// <summary>
        /// Copies each reference's number into its pages so the non-merging path can group them by
        /// parent_ikr_number. Without this step, every page keeps the default 0 and all of them
        /// fall into one group. The fo argument is not read.
        /// </summary>
        public void setIndexKeyReferenceNumbers (FOIndexPageCitationList fo)
        {
            for (int i = 0; i < _page_references.size(); ++i)
            {
                IndexKeyReference ikr = (IndexKeyReference)_page_references.getAt(i);
                // label them all with an index-key-citation-number
                foreach (CitedPage cited_page in ikr.page_references.Values)
                {
                    cited_page.parent_ikr_number = ikr.index_key_reference_number;
                }
            }
            
        }
        public void StepB_MergeSequentialPageNumbers (FOIndexPageCitationList fo) {
            // Only the exact specified value "merge" lets ranges span different references; any
            // other value keeps each reference's pages apart.
            String merge_ranges = fo.@get(Ids.MERGE_RANGES_ACROSS_INDEX_KEY_REFERENCES).getSpecifiedWithUnits();
            bool merge_ranges_option_on = "merge".Equals(merge_ranges);
            ExtendedMap<Object, Object> map = new ExtendedMap<Object, Object>();
            // Buckets the pages by index_class, keeping their current order, so a range never
            // joins pages of different classes.
            foreach (CitedPage page in _merged_page_references) {
                ExtendedList<Object> key_class_list = null;
                if (map.ContainsKey(page.index_class)) {
                    key_class_list = (ExtendedList<Object>)map.getObject(page.index_class);
                    key_class_list.push_back(page);
                } else {
                    key_class_list = new ExtendedList<Object>();
                    key_class_list.push_back(page);
                    map.setObject(page.index_class, key_class_list);
                }
            }
            // Each class is ranged separately, and each call clears and rebuilds
            // _merged_page_references. For that reason the list is bucketed in full above, before
            // this loop starts.
            foreach (KeyValuePair<Object, Object> kvp in map) {
                ExtendedList<Object> lst = (ExtendedList<Object>)kvp.Value;
                mergeSequentialPagesInOneKeyClass(lst, merge_ranges_option_on, (string)kvp.Key);
            }
        }
        /**
         * Merge adjecent pages into ranges, if they are separated by nothing,
         * or one page
         */
        private ExtendedList<Object> makeRangesFromListOfCitedPages(ExtendedList<Object> list) {
            // Expects the list sorted by page. current_cited_page is the last entry in merged and
            // absorbs each following page that repeats or extends its last page. Example: 3, 4, 5,
            // 7, 7, 9 gives 3-5, 7, 9; the 3 object itself becomes a range ending at 5, and the
            // second 7 is dropped.
            CitedPage current_cited_page = null;
            ExtendedList<Object> merged = new ExtendedList<Object>();
                foreach (CitedPage this_cited_page in list)
                {
                    if (ExtendedList<Object>.empty(merged))
                    {
                        merged.push_back(this_cited_page);
                        current_cited_page = this_cited_page;
                    }
                    else
                    {
                        bool pushed = false;

                        if (current_cited_page.getLastPage() == this_cited_page.page_number_physical)
                        {
                            pushed = true;
                        }
                        else if (current_cited_page.getLastPage() + 1 ==
                            this_cited_page.page_number_physical)
                        {
                            // The absorbed page object is not kept; only the current entry's end
                            // moves.
                            current_cited_page.is_range = true;
                            current_cited_page.end_of_range = this_cited_page.page_number_physical;
                            pushed = true;
                        }
                        // A gap of two or more pages, such as 5 followed by 7, starts a new entry.
                        if (!pushed)
                        {
                            merged.push_back(this_cited_page);
                            current_cited_page = this_cited_page;
                        }
                    }
                }
            return merged;

        }
        private void mergeSequentialPagesInOneKeyClass(ExtendedList<Object> list, bool merge_ranges, String index_class) {


            ExtendedList<Object> new_list = new ExtendedList<Object>();

            ExtendedList<Object> lsts_by_ikr = new ExtendedList<Object>();
            // With merging on, the whole class is sorted in place as one group. Otherwise each
            // reference number's pages are sorted and ranged as a separate group.
            if (merge_ranges){
                list.Sort(new CitedPageComparer());
                lsts_by_ikr.push_back(list);
            }
            else {
                // Create a list of the pages per IKRlist
                ExtendedMap<long, Object> dict = new ExtendedMap<long, Object>();
                foreach (CitedPage test in list)
                {
                    ExtendedList<Object> lst = null;
                    if (dict.ContainsKey(test.parent_ikr_number))
                    {
                        lst = (ExtendedList<Object>)dict[test.parent_ikr_number];
                    }
                    else
                    {
                        lst = new ExtendedList<Object>();
                        dict[test.parent_ikr_number] = lst;
                    }
                    lst.push_back(test);
                }
                foreach (KeyValuePair<long, Object> kvp in dict)
                {
                        ExtendedList<Object> xlst = (ExtendedList<Object>)kvp.Value;
                    xlst.Sort(new CitedPageComparer());
                    lsts_by_ikr.push_back(xlst);
                }
            }
            foreach (ExtendedList<Object> lst in lsts_by_ikr)
            {
                ExtendedList<Object> new_lst = makeRangesFromListOfCitedPages(lst);
                new_list.add_range(new_lst);
            }



            // mash out the list of unnecessary ranges. (1-2) becomes page 1, page 2.
            ExtendedList<Object> new_new_list = new ExtendedList<Object>();
            foreach (CitedPage cp in new_list)
            {
                if (cp.is_range == false)
                {
                    new_new_list.push_back(cp);
                }
                else
                {
                    // Ranges always span at least two pages, so a difference below 2 means exactly
                    // two pages. The original object is kept for the first page and a copy is made
                    // for the last. A span like 3-5 (difference 2) stays a range.
                    if ((cp.end_of_range - cp.page_number_physical) < 2)
                    {
                        cp.is_range = false;
                        new_new_list.push_back(cp);
                        CitedPage new_cp = new CitedPage();
                        new_cp.page_number_physical = cp.end_of_range;
                        new_cp.index_class = cp.index_class;
                        new_cp.parent_ikr_number = cp.parent_ikr_number;
                        new_cp.containing_page_sequence_ono =cp.containing_page_sequence_ono;
                        new_cp.containing_page_sequence_header_offset = cp.containing_page_sequence_header_offset;
                        new_cp.creating_index_key_reference = cp.creating_index_key_reference;
                        new_new_list.push_back(new_cp);
                    }
                    else
                    {
                        new_new_list.push_back(cp);
                    }
                }
            }
            // This replaces any earlier result for this class; results stored for other classes,
            // including those from earlier StepB calls, stay in the map.
            _ranges_by_index_class.setObject(index_class, new_new_list);
            // recreate _merged_page_references from all this.
            ExtendedList<Object> pages = new ExtendedList<Object>(); 
            foreach (KeyValuePair<Object,Object> kvp in _ranges_by_index_class)
            {
                ExtendedList<Object> lst = (ExtendedList<Object>)kvp.Value;
                foreach (CitedPage cp in lst)
                {
                    pages.Add(cp);
                }
            }
            // All stored classes are combined and ordered by first page.
            pages.Sort(new CitedPageComparer());
            _merged_page_references.clear();
            foreach (CitedPage cp in pages)
            {
                _merged_page_references.push_back(cp);
            }
        }

        /// <summary>
        /// Flattens every reference's pages in reference order and keeps duplicates, which range
        /// building later drops within each group. The fo argument is not read.
        /// </summary>
        public void mergePagesAcrossIndexKeyReferences_LeaveSep(FOIndexPageCitationList fo)
        {
            _merged_page_references.clear();

            for (int i = 0; i < _page_references.size(); ++i)
            {
                IndexKeyReference ikr = (IndexKeyReference)_page_references.getAt(i);
                foreach (CitedPage cp in ikr.page_references.Values)
                {
                    _merged_page_references.push_back(cp);
                }
            }
        }

        /// <summary>
        /// Keeps only the first CitedPage seen for each physical page, across all references and
        /// classes. Example: references citing 3, 5 and 5, 6 give 3, 5, 6, with page 5 taken from
        /// the first reference.
        /// </summary>
        public void mergePagesAcrossIndexKeyReferences_Merge(FOIndexPageCitationList fo) {
            _merged_page_references.clear();

            ExtendedMap<int, int> pages = new ExtendedMap<int, int>();
            for (int i = 0; i < _page_references.size(); ++i)
            {
                IndexKeyReference ikr = (IndexKeyReference)_page_references.getAt(i);
                foreach (CitedPage cp in ikr.page_references.Values)
                {
                    if (!pages.ContainsKey(cp.page_number_physical))
                    {
                        pages.Add(cp.page_number_physical, cp.page_number_physical);
                        _merged_page_references.push_back(cp);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the live list, not a copy; later merge calls clear and refill it.
        /// </summary>
        public ExtendedList<Object> getMergedPageReferences () {
            return _merged_page_references;
        }
        public void addPageReference (IndexKeyReference ikr) {
            _page_references.push_back(ikr);
        }
    }
}
