using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing the content of a page-sequence.
    /// </summary>
  class PageSequenceContentIterator : SubsetIterator
    {
        /// <summary>
        /// Passes the fo namespace and the page-sequence name to the base as the halting element.
        /// </summary>
        public PageSequenceContentIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset,temp_file_name, halting_namespace_enum.fo, "page-sequence")
        { }
    }
}
