/*
 * Records an index range's id, source location, physical start and end pages, and whether it is
 * closed.
 */
using System;
using ibex4.formattingobjects;

namespace ibex4.indexing
{
    class IndexEntryRangeBegin : AbstractIndexingObject
    {
        public String id;
        public string xml_location;
        public int page_number_physical_start;
        public int page_number_physical_end;
        public bool closed = false;

    }
}
