using ibex4.collections;

namespace ibex4.fonts
{
	/// <summary>
	/// A TrueType font used as a composite (Type 0) font with Identity-H encoding: text is written as
	/// glyph indexes of its descendant, a CIDFontType2, which holds the character map and the glyph
	/// metrics. Ascender, descender and the kerning of WinAnsi characters are set by the reader.
	/// </summary>
	internal class LogicalCompositeFont : LogicalFont
	{
		private LogicalCIDFontType2 _descendant = new LogicalCIDFontType2();
		private TTFileInMemory _source;

		public LogicalCompositeFont()
		{
		}

		public LogicalCIDFontType2 getDescendant()
		{
			return _descendant;
		}

		public void setTTFFile(TTFileInMemory file)
		{
			_source = file;
			_descendant.setTTFFile(file);
		}

		public TTFileInMemory getSource()
		{
			return _source;
		}

		public override void canSubset(bool value)
		{
			base.canSubset(value);
			_descendant.canSubset(value);
		}

		/** the kerning (1/1000 em) between two WinAnsiEncoding characters */
		public void setKerningX(char c1, char c2, int kerning)
		{
			addKerning(WinAnsiEncoding.getUnicodeForAnsi(c1), WinAnsiEncoding.getUnicodeForAnsi(c2), kerning);
		}

		/**
		 * The character for a glyph (a glyph produced by shaping). A glyph that no character maps to
		 * gives 0 when zeroWhenUnmapped is set, so that the glyph is written by its index; otherwise
		 * the glyph index itself.
		 */
		public ushort getGlyphForIndex(int glyphIndex, bool zeroWhenUnmapped)
		{
			ExtendedMap<int, int> glyphToUnicode = _descendant.getGlyphIndexToUnicode();
			if (glyphToUnicode != null && glyphToUnicode.ContainsKey(glyphIndex))
			{
				return (ushort)glyphToUnicode[glyphIndex];
			}
			return zeroWhenUnmapped ? (ushort)0 : (ushort)glyphIndex;
		}

		public override string getBaseFont()
		{
			return _descendant.getBaseFont();
		}

		public override string getSourceFileName()
		{
			return _descendant.getSourceFileName();
		}

		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			return _descendant.getWidthOf(ch, glyphIndex, size);
		}

		public override bool getSupportsCodePoint(int code_point)
		{
			return _descendant.getSupportsCodePoint(code_point);
		}

		public override bool getIsUnicode()
		{
			return true;
		}

		public override bool getIsSymbol()
		{
			return _descendant.getIsSymbol();
		}

		public override bool getWindowsIsBold()
		{
			return _descendant.getWindowsIsBold();
		}

		public override bool getWindowsIsItalic()
		{
			return _descendant.getWindowsIsItalic();
		}

		public override int getUnderlineThickness()
		{
			return _descendant.getUnderlineThickness();
		}

		public override int getUnderlineOffset()
		{
			return _descendant.getUnderlineOffset();
		}

		public override int getOverlineOffset()
		{
			return _descendant.getOverlineOffset();
		}

		public override int getStrikeoutThickness()
		{
			return _descendant.getStrikeoutThickness();
		}

		public override int getStrikeoutOffset()
		{
			return _descendant.getStrikeoutOffset();
		}

		public override int getSuperscriptOffset()
		{
			return _descendant.getSuperscriptOffset();
		}

		public override int getSubscriptOffset()
		{
			return _descendant.getSubscriptOffset();
		}

		public override bool isMark(int glyphIndex)
		{
			return _descendant.isMark(glyphIndex);
		}

		public override int getClassOfMark(int code_point)
		{
			return _descendant.getClassOfMark(code_point);
		}

		public override int getYAnchorOfMark(int glyph_index)
		{
			return _descendant.getYAnchorOfMark(glyph_index);
		}

		public override int getYAnchorOfBase(int glyph_index, int classs)
		{
			return _descendant.getYAnchorOfBase(glyph_index, classs);
		}
	}
}
