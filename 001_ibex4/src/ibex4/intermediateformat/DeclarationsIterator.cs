/*
 * Reads declarations by handing SubsetIterator the start offset, the temp file, the fo halting
 * namespace and the element name declarations.
 */
using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing declarations.
    /// </summary>
    class DeclarationsIterator :
            SubsetIterator
    {
        public DeclarationsIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name,halting_namespace_enum.fo, "declarations")
        { }
    }
}
