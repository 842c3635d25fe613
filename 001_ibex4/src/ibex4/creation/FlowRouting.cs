using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.reading.ps;
using ibex4.regions;
using System;
using System.Text;

namespace ibex4.creation
{
    /// <summary>
    /// One and only one of these is created for every page-sequence.
    /// </summary>
    class FlowRouting
    {
        /// <summary>
        /// Region names in the order they were added. Entries are strings; the loops in the error
        /// message and in the per-page region lookup cast them to string.
        /// </summary>
        private ExtendedList<object> _regionNames = new ExtendedList<object>();

        public MapOfRegionsOnCurrentPage _mapOfRegionsOnCurrentPage = new MapOfRegionsOnCurrentPage();
        private MultiFlowReader _multiFlowReader;
        public ExtendedList<object> flowHeaders = new ExtendedList<object>();

        public eFlowRoutingType type;

        public MapOfRegionsOnCurrentPage getMapOfRegionsOnCurrentPage()
        {
            return _mapOfRegionsOnCurrentPage;
        }

        public void addRegionName(string name)
        {
            _regionNames.push_back(name);
        }

        public ExtendedList<object> getRegionNames()
        {
            return _regionNames;
        }

        public MultiFlowReader getMultiFlowReader()
        {
            return _multiFlowReader;
        }

        public Boolean anyBlocks()
        {
            // There are no blocks until initialiseReader has created a reader and that reader has
            // a current flow with content.
            if (_multiFlowReader == null) return false;
            AbstractFlowOrStaticContent reader = _multiFlowReader.getFlow();
            if (reader == null) return false;
            return !reader.empty();
        }

        /// <summary>
        /// for the special case a flow-map includes one and only rule.
        /// </summary>
        public void setTypeFromChildren(ExtendedList<object> flowNames, ExtendedList<object> staticContentNames)
        {
            var flowNamesCount = 0;
            var staticContentNamesCount = 0;

            foreach (
                IntermediateFormatHeader h in flowHeaders)
            {
                // A header counts as a flow only if its name is non-null and listed in flowNames.
                // Otherwise it is tested against the static-content names. A header matching
                // neither is counted nowhere.
                if (h.flowName != null && flowNames.Contains(h.flowName))
                {
                    flowNamesCount++;
                }
                else if (staticContentNames != null && staticContentNames.Contains(h.flowName))
                {
                    staticContentNamesCount++;
                }
            }

            // A single flow match makes the whole routing fo_flow. No matches at all, including an
            // empty flowHeaders, yields fo_static_content.
            if (flowNamesCount > 0)
            {
                type = eFlowRoutingType.fo_flow;
            }
            else
            {
                type = eFlowRoutingType.fo_static_content;
            }
        }



        public FlowReader getReaderForCurrentFlow()
        {
            // initialiseReader must have run before this is called.
            return _multiFlowReader.getReader();
        }

        /// <summary>
        /// its an error to mix flow and static-content children:
        /// fo:flow-map:Mixing flow-name and static-content-name children: In this case we also formally have a nondeterministic altation, which
        /// means with respect to the result that any of the alternatives (the flow-name or the static-content-name) can be applied,Note that in the context of a
        /// page sequence, the difference between a flow name and a static-content name is not just semantic;  this is explained in section 6.4.24
        /// </summary>
        public void checkAllChildrenAreOneType(ExtendedList<object> flowNames, ExtendedList<object> staticContentNames)
        {
            //is every child of the flow-map a flow?
            var flowNamesCount = 0;
            var staticContentNamesCount = 0;

            foreach (
                IntermediateFormatHeader h in flowHeaders)
            {
                if (h.flowName != null && flowNames.Contains(h.flowName))
                {
                    flowNamesCount++;
                }
                else if (staticContentNames != null && staticContentNames.Contains(h.flowName))
                {
                    staticContentNamesCount++;
                }
            }

            //are at least some of the children static content other than all?
            if ((flowNamesCount != 0) && (staticContentNamesCount != 0))
            {
                var sb = new StringBuilder();
                sb.Append("  mapping flow(s) [");
                foreach (IntermediateFormatHeader h in flowHeaders)
                {
                    // A comma goes before every item except the first in each bracket. For
                    // example, headers a and b and region r give "  mapping flow(s) [a,b] to
                    // region(s) [r]".
                    if (sb[sb.Length - 1] != '[')
                    {
                        sb.Append(",");
                    }
                    sb.Append(h.flowName);
                }
                sb.Append("] to region(s) [");

                foreach (string name in _regionNames)
                {
                    if (sb[sb.Length - 1] != '[')
                    {
                        sb.Append(",");
                    }

                    sb.Append(name);
                }
                sb.Append("]");

                throw new Exception("fo:page-sequence flow map includes flows which are both fo:flow and static-content, which " +
                                    " is an error, see spec 6.4.24. " + sb.ToString());
            }
        }

        /// <summary>
        /// at page sequence formatting time:
        ///  this method is called ONCE for each ordered_list and then imagewriter iterates through the ordered list (which is probably of length one), with a flowreader 
        ///returning each regionbody block in sequence. At tree building time the PageSequenceReader must provide for the possibility of multiple page sequence masters being used.
        ///The page sequence reader does not provide the actual blocks; it merely provides the correct regions for the current page 
        /// </summary>
        public void calculateWhichRegionsAreOnCurrentPage(ExtendedList<object> allRegionsOnPage)
        {
            // Cleared first so regions from the previous page never carry over.
            _mapOfRegionsOnCurrentPage.Clear();
            foreach (string flowmapRegionName in _regionNames)
            {
                foreach (FORegion realRegion in allRegionsOnPage)
                {
                    string name = realRegion.getName();
                    // Only regions named in the flow map and actually present on this page are
                    // kept. If two page regions share a name, the later one overwrites the
                    // earlier.
                    if (flowmapRegionName.Equals(name))
                    {
                        _mapOfRegionsOnCurrentPage[name] = realRegion;
                    }
                }
            }
        }


        public void initialiseReader(Boolean forStaticContent)
        {
            // Each call replaces any earlier reader. The new reader is given this routing object.
            _multiFlowReader = new MultiFlowReader(this, forStaticContent);
        }

        /// <summary>
        /// calls our readers close, to free memory for very large documents.
        /// </summary>
        public void close()
        {
            // Does nothing if initialiseReader was never called.
            if (_multiFlowReader != null)
            {
                _multiFlowReader.close();
            }
        }

        public ExtendedList<object> getFlowNames()
        {
            ExtendedList<object> names = new ExtendedList<object>();

            // Builds a new list on every call, with one name per header in header order.
            if (!ExtendedList<object>.empty(flowHeaders))
            {
                foreach (
                    IntermediateFormatHeader header in flowHeaders)
                {
                    names.push_back(header.flowName);
                }
            }

            return names;
        }
    }
}
