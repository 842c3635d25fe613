using ibex4.collections;
using ibex4.fonts.truetype.tables;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.fonts
{
	/// <summary>
	/// The descendant of a composite font: a TrueType font addressed by glyph index (a CIDFontType2
	/// in PDF). It maps Unicode characters to glyphs and gives the glyphs' widths, in 1/1000 em,
	/// from the font's horizontal metrics.
	/// </summary>
	internal class LogicalCIDFontType2 : LogicalFont
	{
		private TTFileInMemory _source;
		private GlyphMetric[] _metrics;
		private ExtendedMap<int, int> _unicodeToGlyphIndex;
		private ExtendedMap<int, int> _glyphIndexToUnicode;

		public void setTTFFile(TTFileInMemory file)
		{
			_source = file;
		}

		/** the PostScript-style name of the font; a PDF base font name has no spaces */
		public void setBaseFont(RenderingContext rc, string name)
		{
			setBaseFont(name == null ? null : name.Replace(" ", ""));
		}

		public void setUnicodeToGlyphIndexes(ExtendedMap<int, int> unicodeToGlyphIndex, ExtendedMap<int, int> glyphIndexToUnicode)
		{
			_unicodeToGlyphIndex = unicodeToGlyphIndex;
			_glyphIndexToUnicode = glyphIndexToUnicode;
		}

		public ExtendedMap<int, int> getUnicodeToGlyphIndex()
		{
			return _unicodeToGlyphIndex;
		}

		public ExtendedMap<int, int> getGlyphIndexToUnicode()
		{
			return _glyphIndexToUnicode;
		}

		public void setGlyphMetrics(GlyphMetric[] metrics)
		{
			_metrics = metrics;
		}

		public GlyphMetric[] getGlyphMetrics()
		{
			return _metrics;
		}

		/** @return the glyph for the character, 0 (the missing glyph) if the font has none */
		public int getGlyphIndex(int code_point)
		{
			if (_unicodeToGlyphIndex != null && _unicodeToGlyphIndex.ContainsKey(code_point))
			{
				return _unicodeToGlyphIndex[code_point];
			}
			return 0;
		}

		/**
		 * The width of a glyph: the glyph index where one is given (a shaped glyph), otherwise the
		 * glyph of the character. At size 1 the width is in 1/1000 em, the unit of the PDF widths.
		 */
		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			int glyph = glyphIndex > 0 ? glyphIndex : getGlyphIndex(ch);
			if (_metrics == null || _metrics.Length == 0)
			{
				return 0;
			}
			if (glyph < 0 || glyph >= _metrics.Length)
			{
				glyph = 0;
			}
			return (int)(toPDFUnits(_metrics[glyph].getWidth()) * size);
		}

		public override bool getSupportsCodePoint(int code_point)
		{
			return getGlyphIndex(code_point) != 0;
		}

		private int toPDFUnits(int n)
		{
			return _source == null ? n : _source.convertToPDFUnits(n);
		}

		public override int getAscender()
		{
			return _source == null ? 0 : toPDFUnits(_source.getHHEA_Ascender());
		}

		public override int getDescender()
		{
			return _source == null ? 0 : toPDFUnits(_source.getHHEA_Descender());
		}

		public override string getSourceFileName()
		{
			return _source == null ? null : _source.getFileName();
		}

		public override bool getIsUnicode()
		{
			return true;
		}

		public override bool getIsSymbol()
		{
			return _source != null && _source.getIsSymbolFont();
		}

		public override bool getWindowsIsBold()
		{
			return _source != null && _source.getWindowsIsBold();
		}

		public override bool getWindowsIsItalic()
		{
			return _source != null && _source.getWindowsIsItalic();
		}

		public override int getUnderlineThickness()
		{
			return _source.getUnderlineThickness();
		}

		public override int getUnderlineOffset()
		{
			return _source.getUnderlineOffset();
		}

		public override int getOverlineOffset()
		{
			return _source.getOverlineOffset();
		}

		public override int getStrikeoutThickness()
		{
			return _source.getStrikeoutThickness();
		}

		public override int getStrikeoutOffset()
		{
			return _source.getStrikeoutOffset();
		}

		public override int getSuperscriptOffset()
		{
			return _source.getSuperscriptOffset();
		}

		public override int getSubscriptOffset()
		{
			return _source.getSubscriptOffset();
		}

		// marks and their anchors come from the mark-to-base lookups of the font's GPOS table

		private GPOSTable getGPOS()
		{
			return _source == null ? null : _source.m_GPOSTable;
		}

		public override bool isMark(int glyphIndex)
		{
			GPOSTable gpos = getGPOS();
			return gpos != null && gpos.mark_ids.ContainsKey(glyphIndex);
		}

		public override int getClassOfMark(int code_point)
		{
			GPOSTable gpos = getGPOS();
			return gpos == null ? -1 : gpos.getClassOfMark(code_point);
		}

		public override int getYAnchorOfMark(int glyph_index)
		{
			GPOSTable gpos = getGPOS();
			return gpos == null ? FontConstants.MARK_NOT_FOUND : gpos.getYAnchorOfMark(glyph_index);
		}

		public override int getYAnchorOfBase(int glyph_index, int classs)
		{
			GPOSTable gpos = getGPOS();
			return gpos == null ? FontConstants.MARK_NOT_FOUND : gpos.getYAnchorOfBase(glyph_index, classs);
		}
	}
}
