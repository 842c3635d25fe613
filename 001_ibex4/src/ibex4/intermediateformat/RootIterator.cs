using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing the root.
    /// </summary>
    class RootIterator :
            SubsetIterator
    {
        /// <summary>
        /// Passes the fo namespace and the root name to the base as the halting element.
        /// </summary>
        public RootIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset,temp_file_name, halting_namespace_enum.fo, "root")
        { }
    }
}
