using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// IntermediateFormatHeader
    /// </summary>
    class IntermediateFormatHeader
    {
        // Stores the sequence of this element in the overall FO doc, e.g. 1 for root,
        // 2 for page-sequence (for a doc with one page-sequence)
        public long counter;
        public header_type type;
        public ExtendedList<object> _subheaders = new ExtendedList<object>();
        private static long __counter_base = 0;


        public long byte_offset;

        public int lineNumber;

        public string flowMapReference;

        public string initialPageNumber;

        public string flowName;


        public IntermediateFormatHeader()
        {
            // Counters run from 0 to 100000 and then restart at 0, so they are unique only within
            // 100001 consecutive headers.
            if (__counter_base > 100000)
            {
                __counter_base = 0;
            }
            counter = __counter_base++;
        }


        /// <summary>
        /// The returned iterator yields only page-sequence and page-sequence-wrapper subheaders.
        /// </summary>
        public PageSequenceOrPageSequenceWrapperIterator getPageSequenceIterator()
        {
            return new PageSequenceOrPageSequenceWrapperIterator(_subheaders);
        }

        public bool empty()
        {
            // A null subheader list counts as empty, the same as a list with no entries.
            return _subheaders == null || _subheaders.size() == 0;
        }

        public static bool empty(IntermediateFormatHeader header)
        {
            return header == null || header.empty();
        }
    }
}
