/*
 * Reads PDF/X settings by handing SubsetIterator the offset, the temp file, the ibex halting
 * namespace and the element name pdfx.
 */
using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for PDFX.
    /// </summary>
    class PDFXIterator :
            SubsetIterator
    {
        public PDFXIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "pdfx")
        { }
    }
}
