/*
 * Reads script content by handing SubsetIterator the offset, the temp file, the ibex halting
 * namespace and the element name javascript.
 */
using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing the js
    /// </summary>
    class JavascriptIterator :
            SubsetIterator
    {
        public JavascriptIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name,halting_namespace_enum.ibex, "javascript")
        { }
    }
}
