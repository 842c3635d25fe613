using ibex4.collections;
using ibex4.regions;
using ibex4.formattingobjects;

namespace ibex4.indexing
{
    /**
     * page number cites are when the converted index is read back in, not a content type entry
     */
    class IndexEntry : AbstractIndexingObject
    {
        /// <summary>
        /// Zero until set; this holds the physical page number, not a displayed one.
        /// </summary>
        public int page_number_physical = 0;
    }
}
