/*
 * Reads PDF/A settings by handing SubsetIterator the offset, the temp file, the ibex halting
 * namespace and the element name pdfa.
 */
using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for PDFA.
    /// </summary>
    class PDFAIterator :
            SubsetIterator
    {
        public PDFAIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name,halting_namespace_enum.ibex, "pdfa")
        { }
    }
}
