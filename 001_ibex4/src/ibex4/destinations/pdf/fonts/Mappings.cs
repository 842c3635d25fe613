/*
 * Keeps glyph mappings in three indexes: by new glyph index, by original glyph index and by
 * Unicode value. Callers can find a new index from either source and walk the mappings by new
 * index. add(Mapping) writes to all three indexes, while add(int,int) appends at the next new
 * index. Lookups treat a null entry as absent and return NOMAP (-1).
 */
using System.Collections;

using ibex4.collections;

namespace ibex4.destinations.pdf.fonts {
    /**
     * Holds glyph mappings, indexed by new glyph index, by unicode value
     * and by original glyph index.
     * */
	class Mappings{
        public readonly static int NOMAP=-1;

        private IbexSortedList _sortedByNewIndex = new IbexSortedList();
        private ExtendedMap<object, object> _mappingsByUnicode=new ExtendedMap<object, object>();
        private ExtendedMap<object, object> _mappingsByOriginalGlyphIndex=new ExtendedMap<object, object>();
        /// <summary>
        /// Only the first mapping with Unicode 0 goes into the Unicode index. Later ones still
        /// enter the other two indexes but never replace it.
        /// </summary>
        private bool _containsUnicodeZero;

        public void add(Mapping mapping) {
            if (mapping != null) {
                // Entries under the same new or original index are overwritten, so a repeated
                // original glyph redirects later lookups by that glyph to this mapping.
                _sortedByNewIndex[mapping.newGlyphIndex]=mapping;
                _mappingsByOriginalGlyphIndex[mapping.originalGlyphIndex]=mapping;
                if (mapping.unicode == 0) {
                    if (!_containsUnicodeZero) {
                        _mappingsByUnicode[mapping.unicode]=mapping;
                        _containsUnicodeZero=true;
                    }
                } else {
                    _mappingsByUnicode[mapping.unicode]=mapping;
                }
            }
        }

        public void add(int originalGlyphIndex, int unicode) {
            Mapping m = new Mapping();
            // The new index is the current count, so with mappings 0, 1 and 2 the next is 3.
            // Indices stay consecutive only while every mapping is added this way or with
            // newGlyphIndex equal to size().
            m.newGlyphIndex = _sortedByNewIndex.Count;
            m.originalGlyphIndex = originalGlyphIndex;
            m.unicode = unicode;
            add(m);
        }

        public int size() {
            return _sortedByNewIndex.Count;
        }

        public IEnumerator getNewIndexIterator() {
            return _sortedByNewIndex.Keys.GetEnumerator();
        }
	
	    public int getOldIndex(int newInt) {
		    Mapping ret= (Mapping)_sortedByNewIndex[newInt];
		    if(ret == null)
			    return NOMAP;
		    return ret.originalGlyphIndex;
	    }

	    public int getNewIndex(int originalIndex) {
		    Mapping ret=(Mapping)_mappingsByOriginalGlyphIndex[originalIndex];
		    if(ret == null)
			    return NOMAP;

		    return ret.newGlyphIndex;
	    }
	    public int getNewIndexFromUnicode(int unicode) {
		    Mapping ret=(Mapping)_mappingsByUnicode[unicode];
		    if(ret == null)
			    return NOMAP;

		    return ret.newGlyphIndex;
	    }

        public int getNewIndexFromOriginalIndex(int originalGlyphIndex) {
		    Mapping ret=(Mapping)_mappingsByOriginalGlyphIndex[originalGlyphIndex];
		    if(ret == null)
			    return NOMAP;

            return ret.newGlyphIndex;
	    }


	    public Mapping getMappingFromNewIndex(int newInt) {
		    return (Mapping)_sortedByNewIndex[newInt];
	    }
	
	    public bool containsOldGlyph(int old) {
		    return _mappingsByOriginalGlyphIndex.ContainsKey(old);
	    }
    }
}
