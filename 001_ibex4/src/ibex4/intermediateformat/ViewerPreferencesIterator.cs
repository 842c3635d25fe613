/*
 * Reads viewer preferences by handing SubsetIterator the offset, the temp file, the ibex halting
 * namespace and the element name viewer-preferences.
 */
using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing viewer preferences.
    /// </summary>
    class ViewerPreferencesIterator :
            SubsetIterator
    {
        public ViewerPreferencesIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "viewer-preferences")
        { }
    }
}
