/*
 * Reads a layout-master-set by handing SubsetIterator the temp file, the fo halting namespace and
 * the element name; the argument named value is the start offset.
 */
using System;
using ibex4.constants;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing the layout-master-set.
    /// </summary>
    class LayoutMasterSetIterator :
            SubsetIterator
    {
        public LayoutMasterSetIterator(IntermediateFormat inter, long value, String temp_file_name)
            : base(inter, value,temp_file_name, halting_namespace_enum.fo, "layout-master-set")
        { }
    }
}
