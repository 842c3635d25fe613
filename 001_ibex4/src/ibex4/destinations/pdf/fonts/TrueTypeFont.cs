using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.fonts;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using System;

namespace ibex4.destinations.pdf.fonts {
	/**
	Abstract intermediate class that represents all TrueType Fonts, both embedded
	and not
	*/
	abstract class TrueTypeFont : KernedFont  {
		public FontDescriptor getDescriptor() {
			return _descriptor;
		}
		/// <summary>
		/// Unnumbered (0) until rendered; CIDFontType2 numbers it in render.
		/// </summary>
		FontDescriptor _descriptor=new FontDescriptor();
        private String baseFont;

		/**
		Internal constructor to simplify Base14Font handling
		*/
		protected TrueTypeFont(LogicalFont logical):base(logical) {
			// CIDFontType2 adds its own Subtype entry after this base constructor returns.
			addEntry(Names.SUBTYPE,Names.TRUETYPE);
		}
        /// <summary>
        /// The stored string is returned by getBaseFont, which CIDFontType2 writes as the
        /// descriptor's FontName.
        /// </summary>
        public virtual void setBaseFont(RenderingContext rc, String s) {
            addEntry(Names.NAME_BASEFONT, new Name(s));
            baseFont = s;
        }
        override public String getBaseFont() {
            return baseFont;
	    }


		/**
		Because we are not guaranteed to have bytes in the range 20-7E we should probably
		support Encodings on TrueType fonts that are different from the default, but this
		has not been implemented yet.
		
		Do not use this method unless you know what you are doing
		*/
		public void setEncoding(Name s) {
			addEntry(Names.ENCODING,s);
		}
	}
}
