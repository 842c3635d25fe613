/*
 * Reads a bookmark-tree by handing SubsetIterator the start offset, the temp file, the fo halting
 * namespace and the element name bookmark-tree.
 */
using System;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator for parsing the bookmark-tree.
    /// </summary>
    class BookmarkTreeIterator :
            SubsetIterator
    {
        public BookmarkTreeIterator(IntermediateFormat inter, long offset, String temp_file_name)
            : base(inter, offset, temp_file_name,halting_namespace_enum.fo, "bookmark-tree")
        { }
    }
}
