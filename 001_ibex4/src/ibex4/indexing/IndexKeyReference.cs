/*
 * Pairs a numbered index key with its sorted list of page references.
 */
using System;

using ibex4.collections;

namespace ibex4.indexing
{
   class IndexKeyReference
    {
       public long index_key_reference_number;
       public String key;
        public IbexSortedList page_references = new IbexSortedList();
    }
}
