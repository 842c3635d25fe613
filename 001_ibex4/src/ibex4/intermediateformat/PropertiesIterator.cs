/*
 * Reads properties by handing SubsetIterator the offset, the temp file, the ibex halting namespace
 * and the element name properties.
 */
using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing properties.
    /// </summary>
    class PropertiesIterator :
            SubsetIterator
    {
        public PropertiesIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "properties")
        { }
    }
}
