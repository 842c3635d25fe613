/*
 * Builds the PDF CIDFontType2 dictionary for a TrueType font and chooses the glyph code written
 * into page content for each letter. The subset flag is read once in the constructor and selects
 * one of two paths. Without subsetting, translate records widths by glyph index. With subsetting,
 * translate grows a Mappings table that numbers glyphs consecutively from 0, with 0 reserved by
 * init. Those widths or mappings later become the W array in render, the embedded font program in
 * subset and the CIDSet bitmap, so letters must be translated before those calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.fonts.truetype.tables;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.fonts {
    /**
     * CIDFontType2 handles OpenType fonts, which are more advanced than TrueType fonts
     * primarily due to OpenType 1.4 includes CMAP tables that support Unicode.
     * 
     * The OpenType specification also makes it more tractable to correctly implement
     * supplementary characters in these fonts, so we do our best to do just that.
     */
    class CIDFontType2 : TrueTypeFont, IWriteableAsPDF{
        EmbeddedTrueTypeFontFile _embedded;
	    Mappings _mappings;
	    //this is passed in at the LogicalFont stage as the
        //parsing is currently done at that stage
        ExtendedMap<int, int> _unicodeToGlyphIndex;
	    /// <summary>
	    /// Widths for the non-subset path, keyed by glyph index; a glyph translated again
	    /// overwrites its own entry, so each glyph appears once.
	    /// </summary>
	    ExtendedMap<int, int> _usedWidths = new ExtendedMap<int, int>();
	    TTFileInMemory _source;

	    int _default_width=500;

        GlyphMetric[] _metrics;
        CIDSystemInfo _cidSystemInfo = new CIDSystemInfo();
	    LogicalCIDFontType2 _logical;

        //be careful with this flag
        bool _subset;

	    public CIDFontType2(
			    LogicalCIDFontType2 based):base(based){
		    _logical = based;
            // Read once here. It decides the entries below and which branch translate,
            // makeWidthsObject and subset take, so it must not change after glyphs have been
            // translated.
            _subset = _logical.getShouldSubset();

		    addEntry(Names.TYPE, Names.FONT);

            addEntry(Names.SUBTYPE, Names.CIDFONTTYPE2);
            // With Identity, each CID written to content is used directly as the glyph index in
            // the embedded font.
            if (_subset)
                addEntry(Names.CIDTOGIDMAP, Names.IDENTITY);
            
            // This same CIDSystemInfo instance is filled later by updateCmapName, so entries added
            // there still reach the output even though it is empty here.
            addEntry(Names.CIDSYSTEMINFO, this._cidSystemInfo);
            init();
	    }

        private void init() {
            _mappings = new Mappings();
		    //add notdef
            for (int idx=0;idx < 1; idx++) {
                // The loop runs once: original glyph 0 with unicode 0 gets new index 0, so the
                // first letter translated gets new index 1.
                _mappings.add(idx, idx);
            }
	    }
        /**
         * used to set the default width of a character not available
         * on the page
         * the default of the default is 500
         * 
         * @param i
         */
        public void setDefaultWidth(int i) {
            _default_width = i;
        }
        
        /**
         * The widths for all the glyphs of all the pages where this font
         * is used are added to the same array. This method creates this array
         * and returns it.
         * 
         * @return PrimitiveArrayExpandable
         * */
        public PrimitiveArrayExpandable makeWidthsObject() {
            if (_subset) {
                PrimitiveArrayExpandable widthsArray = new PrimitiveArrayExpandable();
                PrimitiveArrayExpandable inner_ary = new PrimitiveArrayExpandable();
                // This is the PDF W form 'c [w0 w1 ...]': a start CID of 0, then the widths of
                // consecutive CIDs. The inner array needs one width per new index with no gaps, so
                // mappings 0, 1 and 2 give [0 [w0 w1 w2]].
                widthsArray.add(new PrimitiveInteger(0));
                widthsArray.add(inner_ary);
                IEnumerator en = _mappings.getNewIndexIterator();
                while(en.MoveNext()) {
                    int next = (IntHelper.intFromObject(en.Current));
                    Mapping mapping = _mappings.getMappingFromNewIndex(next);
                    inner_ary.add(new PrimitiveInteger(mapping.width));
                }
                return widthsArray;
            } else {
				PrimitiveArrayExpandable widthsArray=new PrimitiveArrayExpandable();
				foreach(KeyValuePair<int,int>obj in _usedWidths){
					int index=IntHelper.intFromObject(obj.Key);
					int width=IntHelper.intFromObject(obj.Value);
					// This is the form 'cfirst clast w' with a range of one glyph, so glyph 36 of
					// width 600 writes 36 36 600.
					widthsArray.add(new PrimitiveInteger(index));
					widthsArray.add(new PrimitiveInteger(index));
					widthsArray.add(new PrimitiveInteger(width));
				}
				return widthsArray;
            }
        }
        override public ExtendedList<object> render(RenderingContext rc) {
            ExtendedList<object> returning = new ExtendedList<object>();
            FontDescriptor fd = getDescriptor();
            addEntry(Names.DW, new PrimitiveInteger(_default_width));
            // Both this font and its descriptor need object numbers before the IndirectReference
            // to the descriptor below is built.
            setNumberIfZero(rc.getObjectNumberer());
            fd.setNumberIfZero(rc.getObjectNumberer());
            addEntry(Names.W, makeWidthsObject());
            addEntry(Names.FONTDESCRIPTOR, new IndirectReference(getDescriptor()));
            fd.addEntry(new Name("MissingWidth"), new PrimitiveInteger(1000));
          	fd.setFontName(new Name(getBaseFont()));
            // A CIDSet stream is written only for PDF/A output with font subsetting turned on.
            if(rc.getCreatingPDFAFile()) {
            	if(rc.Settings.SubsetFonts) {
	            	//The CIDSet dictionary must be within an indirect reference on a FontDescriptor dictionary, so
	            	//the PDFDictionaryWithStream object is rendered with an indirect reference value
	            	PDFDictionaryWithStream cidSetStream = new PDFDictionaryWithStream(rc.getNext());
	            	fd.addEntry(new Name("CIDSet"), new IndirectReference(cidSetStream));
					//So now we create a CID set char stream
					MemoryStream ms = cidSetStream.getContent();
					Byte[] bytes = new Byte[8129];
					int lsd = 0;
					if (_mappings != null) {
						lsd = _mappings.size();
					}
					// CIDSet is a bitmap with one bit per CID, high bit first, and CIDs 0 to
					// size-1 are all marked present. With 10 mappings, whole is 1 and remainder is
					// 2, so byte 0 is 0xFF and byte 1 is 0x80+0x40=0xC0.
					int remainder = lsd % 8;
					int whole = ((lsd - remainder)/8);
					for(int ix = 0;ix<whole;ix++) {
						bytes[ix] = 0xFF;
					}
					int fillIndex = whole;
					if(fillIndex<bytes.Length){
						bytes[fillIndex]=0x00;
						for(int ix=0;ix<remainder;ix++) {
							Byte b = (Byte)(0x80>>ix);
							bytes[fillIndex]+=b;
						}
					}
					// The whole fixed-size buffer is written, including its trailing zero bytes.
					ms.Write(bytes,0,bytes.Length);
					returning.Add(new RenderedObject(rc,cidSetStream));
            	}
            }
            // The returned order is the CIDSet stream when one is made, then this font, then
            // whatever the descriptor renders.
            returning.Add(new RenderedObject(rc, this));
            ListHelper.addAll(returning, fd.render(rc));
            return returning;
	    }
	    public void setGlyphMetrics(GlyphMetric[] metrics) {
		    _metrics = metrics;
	    }

        public void setUnicodeToGlyphIndex(ExtendedMap<int, int>map) {
            _unicodeToGlyphIndex = map;
        }

        public override void setBaseFont(RenderingContext rc, String fontName) {
            // 'Arial-Bold' with subsetting and embedding both on becomes 'SUBSET+ArialBold'.
            StringBuilder sb = new StringBuilder();

            if (_subset) {
                sb.Append("SUBSET+");
            }

            sb.Append(fontName);

            if (rc.Settings.EmbedTrueTypeFonts) {
                for (int i = 0; i < sb.Length; i++) {
                    if (sb[i] == '-') {
                        sb.Remove(i, 1);
                    }
                }
            }

            base.setBaseFont(rc, sb.ToString());
	    }
        public int translate(Letter letter) {
            // Without subsetting, the cmap glyph index itself is the CID. A code point missing
            // from the map falls back to glyph 0, and the logical font's width for the code point
            // is recorded under that glyph.
            if (!_subset) {
                int glyph = 0;
                if (_unicodeToGlyphIndex.ContainsKey(letter.code_point)) {
                    glyph = _unicodeToGlyphIndex[letter.code_point];
                }
                int width = _logical.getWidthOf(letter.code_point, 0, 1);
                _usedWidths[glyph]=width;
                return glyph;
            }

            int returning = 0;

            // A code point of 0 marks a letter known only by its glyph index, so the lookup goes
            // by original glyph instead.
            if (0 != letter.code_point) {
                returning = _mappings.getNewIndexFromUnicode(letter.code_point);;
            } else {
                returning = _mappings.getNewIndexFromOriginalIndex(letter.glyphIndex);
            }

            // A glyph seen before reuses its new index. Otherwise it is appended with a new index
            // equal to the current count, which keeps indices consecutive for the W array and the
            // CIDSet.
            if (Mappings.NOMAP != returning) {
                return returning;
            } else {
                Mapping mapping = new Mapping();
                mapping.unicode = letter.getUnicodeSurrogatedCodePoint();
                mapping.newGlyphIndex = _mappings.size();
                if (letter.code_point == 0) {
                    mapping.originalGlyphIndex=letter.glyphIndex;
                } else {
                    // If no map is set or the code point is absent, originalGlyphIndex stays 0.
                    if (null != _unicodeToGlyphIndex) {
                        if (_unicodeToGlyphIndex.ContainsKey(letter.getUnicodeSurrogatedCodePoint())) {
                            mapping.originalGlyphIndex = _unicodeToGlyphIndex[letter.getUnicodeSurrogatedCodePoint()];
                        }
                    }
                }
                mapping.width = _logical.getWidthOf(letter.getUnicodeSurrogatedCodePoint(), mapping.originalGlyphIndex, 1);
                _mappings.add(mapping);
                return mapping.newGlyphIndex;
            }
	    }
	    /// <summary>
	    /// In subset mode the Subsetter runs at once on the mappings collected so far. The result
	    /// becomes the descriptor's font file.
	    /// </summary>
	    public void subset(ObjectNumberer on,TTFileInMemory source) {
		    _embedded = new EmbeddedTrueTypeFontFile();

            if (_subset) {
			    _embedded.subset(source, _mappings);
            } else {
			    _embedded.nosubset(source, _mappings);
		    }

		    getDescriptor().setFontFile(_embedded);
	    }
	    public Mappings getMappings() {
		    return _mappings;
	    }

        /// <summary>
        /// Fills the CIDSystemInfo dictionary added in the constructor, so it must run before
        /// render for these entries to be written.
        /// </summary>
        public void updateCmapName(RenderingContext rc, CMapName cmapname) {
            _cidSystemInfo.addEntry(Names.REGISTRY, new PrimitiveString(this, CMapName._registry));
            _cidSystemInfo.addEntry(Names.ORDERING, new PrimitiveString(this, cmapname.getOrdering(rc)));
            _cidSystemInfo.addEntry(Names.SUPPLEMENT, new PrimitiveInteger(cmapname._supplement));
        }

        public void setTTFFile(TTFileInMemory file) {
            _source = file;
        }
    }
}
