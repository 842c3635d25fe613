/*
 * Wraps another logical font and passes each call on to it (metrics, names, kerning, mark anchors,
 * subsetting and written state), with one exception: getWindowsIsBold always answers true. The
 * setters write through to the wrapped font, so the shim and the real font share their unique
 * name, Windows name, subsetting flag and written flag.
 */
using System;
using ibex4.interfaces;

namespace ibex4.fonts
{
	/// <summary>
	/// A bold face made from a font that has none: everything is the real font's (metrics and the
	/// PDF font that is written), and the text is drawn bolder when the run sees this shim.
	/// </summary>
	internal class BoldFontShim : ILogicalFont
	{
		/// <summary>
		/// Must be non-null, because every member calls it without a check. It is set only in the
		/// constructor.
		/// </summary>
		private ILogicalFont _realFont;

		public BoldFontShim(ILogicalFont realFont)
		{
			_realFont = realFont;
		}

		/// <summary>
		/// Lets callers reach the wrapped font itself, typed as the read-only interface.
		/// </summary>
		public ILogicalFontRO getRealFont()
		{
			return _realFont;
		}

		public string getSourceFileName()
		{
			return _realFont.getSourceFileName();
		}

		public bool getWritten()
		{
			return _realFont.getWritten();
		}

		/// <summary>
		/// The flag lives on the wrapped font, so marking the shim as written also marks the real
		/// font, and the reverse.
		/// </summary>
		public void setWritten(bool b)
		{
			_realFont.setWritten(b);
		}

		public int getAscender()
		{
			return _realFont.getAscender();
		}

		public int getDescender()
		{
			return _realFont.getDescender();
		}

		public bool isBuiltIn()
		{
			return _realFont.isBuiltIn();
		}

		/// <summary>
		/// Widths come unchanged from the real font, so a bold shim run measures the same as the
		/// plain run.
		/// </summary>
		public int getWidthOf(int ch, int glyphIndex, float size)
		{
			return _realFont.getWidthOf(ch, glyphIndex, size);
		}

		public bool getSupportsCodePoint(int code_point)
		{
			return _realFont.getSupportsCodePoint(code_point);
		}

		public string getUniqueName()
		{
			return _realFont.getUniqueName();
		}

		public void setUniqueName(String s)
		{
			_realFont.setUniqueName(s);
		}

		public int getKerningX(int c1, int c2)
		{
			return _realFont.getKerningX(c1, c2);
		}

		public string getBaseFont()
		{
			return _realFont.getBaseFont();
		}

		public bool getIsUnicode()
		{
			return _realFont.getIsUnicode();
		}

		public bool getIsSymbol()
		{
			return _realFont.getIsSymbol();
		}

		public String getWindowsName()
		{
			return _realFont.getWindowsName();
		}

		public void setWindowsName(String name)
		{
			_realFont.setWindowsName(name);
		}

		/// <summary>
		/// This is the only answer not taken from the wrapped font. It is true even when the real
		/// font reports false.
		/// </summary>
		public bool getWindowsIsBold()
		{
			return true;
		}

		public bool getWindowsIsItalic()
		{
			return _realFont.getWindowsIsItalic();
		}

		public void canSubset(bool value)
		{
			_realFont.canSubset(value);
		}

		public bool getShouldSubset()
		{
			return _realFont.getShouldSubset();
		}

		public int getUnderlineThickness()
		{
			return _realFont.getUnderlineThickness();
		}

		public int getUnderlineOffset()
		{
			return _realFont.getUnderlineOffset();
		}

		public int getOverlineOffset()
		{
			return _realFont.getOverlineOffset();
		}

		public int getStrikeoutThickness()
		{
			return _realFont.getStrikeoutThickness();
		}

		public int getStrikeoutOffset()
		{
			return _realFont.getStrikeoutOffset();
		}

		public int getSuperscriptOffset()
		{
			return _realFont.getSuperscriptOffset();
		}

		public int getSubscriptOffset()
		{
			return _realFont.getSubscriptOffset();
		}

		public bool isMark(int glyphIndex)
		{
			return _realFont.isMark(glyphIndex);
		}

		public int getClassOfMark(int code_point)
		{
			return _realFont.getClassOfMark(code_point);
		}

		public int getYAnchorOfMark(int glyph_index)
		{
			return _realFont.getYAnchorOfMark(glyph_index);
		}

		public int getYAnchorOfBase(int glyph_index, int classs)
		{
			return _realFont.getYAnchorOfBase(glyph_index, classs);
		}
	}
}
