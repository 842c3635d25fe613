/*
 * One cited page for an index key reference, or a span from page_number_physical to end_of_range
 * when is_range is set.
 */
namespace ibex4.indexing
{
    class CitedPage
    {
        public ibex4.formattingobjects.FOIndexKeyReference creating_index_key_reference;
        public long parent_ikr_number;
        public long containing_page_sequence_ono;
        public long containing_page_sequence_header_offset;
        public bool is_range = false;
        public int end_of_range;
        public int page_number_physical;
        public string index_class;
        /// <summary>
        /// A range 3-5 gives 5; a single page 7 gives 7.
        /// </summary>
        public int getLastPage()
        {
            if (is_range)
            {
                return end_of_range;
            }
            else 
            {
                return page_number_physical;
            }
        }
    }
}
