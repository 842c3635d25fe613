using System;
using ibex4.interfaces;

namespace ibex4.fonts
{
	/// <summary>
	/// Base of every logical font: what a document keeps about a font whatever its kind (the name
	/// that identifies it in the PDF, the Windows name it was asked for by, whether it has been written
	/// and whether it may be subset). The metrics are left to the kinds of font.
	/// </summary>
	internal abstract class LogicalFontBase : ILogicalFont
	{
		private string _uniqueName;
		private string _windowsName;
		private bool _written = false;
		private bool _canSubset = false;

		public string getUniqueName()
		{
			return _uniqueName;
		}

		public void setUniqueName(String s)
		{
			_uniqueName = s;
		}

		public String getWindowsName()
		{
			return _windowsName;
		}

		public void setWindowsName(String name)
		{
			_windowsName = name;
		}

		public bool getWritten()
		{
			return _written;
		}

		public void setWritten(bool b)
		{
			_written = b;
		}

		public virtual void canSubset(bool value)
		{
			_canSubset = value;
		}

		public bool getShouldSubset()
		{
			return _canSubset;
		}

		/** the file the font was read from, null for a font that needs no file */
		public virtual string getSourceFileName()
		{
			return null;
		}

		public virtual bool isBuiltIn()
		{
			return false;
		}

		public virtual bool getWindowsIsBold()
		{
			return false;
		}

		public virtual bool getWindowsIsItalic()
		{
			return false;
		}

		public abstract string getBaseFont();
		public abstract int getAscender();
		public abstract int getDescender();
		public abstract int getWidthOf(int ch, int glyphIndex, float size);
		public abstract bool getSupportsCodePoint(int code_point);
		public abstract int getKerningX(int c1, int c2);
		public abstract bool getIsUnicode();
		public abstract bool getIsSymbol();
		public abstract int getUnderlineThickness();
		public abstract int getUnderlineOffset();
		public abstract int getOverlineOffset();
		public abstract int getStrikeoutThickness();
		public abstract int getStrikeoutOffset();
		public abstract int getSuperscriptOffset();
		public abstract int getSubscriptOffset();
		public abstract bool isMark(int glyphIndex);
		public abstract int getClassOfMark(int code_point);
		public abstract int getYAnchorOfMark(int glyph_index);
		public abstract int getYAnchorOfBase(int glyph_index, int classs);
	}
}
