using System.Collections.Generic;
using ibex4.interfaces;

namespace ibex4.fonts
{
	/// <summary>
	/// A logical font with the metrics every font has stored: the PDF base font name, ascender and
	/// descender (1/1000 em) and kerning pairs. A font without mark positioning data has no marks.
	/// </summary>
	internal abstract class LogicalFont : LogicalFontBase
	{
		private string _baseFont;
		private int _ascender;
		private int _descender;
		private Dictionary<long, int> _kerning = new Dictionary<long, int>();

		public override string getBaseFont()
		{
			return _baseFont;
		}

		protected void setBaseFont(string name)
		{
			_baseFont = name;
		}

		public override int getAscender()
		{
			return _ascender;
		}

		public void setAscender(int n)
		{
			_ascender = n;
		}

		public override int getDescender()
		{
			return _descender;
		}

		public void setDescender(int n)
		{
			_descender = n;
		}

		/** records the kerning (1/1000 em) between two characters */
		protected void addKerning(int c1, int c2, int kerning)
		{
			_kerning[kerningKey(c1, c2)] = kerning;
		}

		public override int getKerningX(int c1, int c2)
		{
			int kerning;
			if (_kerning.TryGetValue(kerningKey(c1, c2), out kerning))
			{
				return kerning;
			}
			return 0;
		}

		private static long kerningKey(int c1, int c2)
		{
			return ((long)c1 << 32) | (uint)c2;
		}

		public override bool isMark(int glyphIndex)
		{
			return false;
		}

		public override int getClassOfMark(int code_point)
		{
			return -1;
		}

		public override int getYAnchorOfMark(int glyph_index)
		{
			return FontConstants.MARK_NOT_FOUND;
		}

		public override int getYAnchorOfBase(int glyph_index, int classs)
		{
			return FontConstants.MARK_NOT_FOUND;
		}
	}
}
