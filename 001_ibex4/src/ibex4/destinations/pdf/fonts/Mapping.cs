namespace ibex4.destinations.pdf.fonts {
    /**
     *  Associates a unicode value with its original and new glyph indices and its width.
     * */
	class Mapping {
        /// <summary>
        /// CIDFontType2.translate sets this from the letter's surrogated code point.
        /// </summary>
        public int unicode;
        /// <summary>
        /// This is the CID in subset output; 0 is notdef.
        /// </summary>
        public int newGlyphIndex;
        public int originalGlyphIndex;
        public int width;

        public Mapping() {
        }

        /// <summary>
        /// Leaves originalGlyphIndex and width at 0.
        /// </summary>
        public Mapping(int aunicode, int anewIndex) {
		    unicode=aunicode;
		    newGlyphIndex=anewIndex;
	    }
    }
}
