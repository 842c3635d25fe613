using System.Collections.Generic;

namespace ibex4.fonts
{
	/// <summary>
	/// A Type 1 font: a font with single-byte codes. Its widths (1/1000 em) and kerning pairs are
	/// held by code. Text fonts are written in WinAnsiEncoding; a symbolic font uses its built-in
	/// encoding, where a character below 256 (or the same byte as U+F0xx) is the code itself and other
	/// characters are found through the Unicode value of each code's glyph.
	/// </summary>
	internal abstract class LogicalType1FontBase : LogicalFont
	{
		public const int NO_CODE = -1;
		private const int SYMBOL_BASE = 0xF000;

		private int[] _widths = new int[256];
		private Dictionary<int, int> _codeForUnicode;
		private int _capHeight;

		protected void setWidths(int[] widths)
		{
			_widths = widths;
		}

		/** kerning pairs as triples: first code, second code, adjustment */
		protected void setKerningPairs(int[] pairs)
		{
			for (int i = 0; i + 2 < pairs.Length; i += 3)
			{
				addKerning(pairs[i], pairs[i + 1], pairs[i + 2]);
			}
		}

		/** the Unicode code point of the glyph at each code of a symbolic font, 0 where there is none */
		protected void setUnicodes(int[] unicodes)
		{
			_codeForUnicode = new Dictionary<int, int>();
			for (int code = 0; code < unicodes.Length; code++)
			{
				if (unicodes[code] != 0 && !_codeForUnicode.ContainsKey(unicodes[code]))
				{
					_codeForUnicode.Add(unicodes[code], code);
				}
			}
		}

		public int getCapHeight()
		{
			return _capHeight;
		}

		protected void setCapHeight(int n)
		{
			_capHeight = n;
		}

		/** @return the code of the character in this font's encoding, NO_CODE if it has none */
		public virtual int getCode(int code_point)
		{
			if (!getIsSymbol())
			{
				return WinAnsiEncoding.getAnsiForUnicode(code_point);
			}
			if (code_point >= 0 && code_point < 256)
			{
				return code_point;
			}
			if (code_point >= SYMBOL_BASE && code_point <= SYMBOL_BASE + 0xff)
			{
				return code_point - SYMBOL_BASE;
			}
			int code;
			if (_codeForUnicode != null && _codeForUnicode.TryGetValue(code_point, out code))
			{
				return code;
			}
			return NO_CODE;
		}

		/** @return the width (1/1000 em) of the glyph at the code, 0 if there is none */
		protected virtual int getWidthOfCode(int code)
		{
			if (code < 0 || code >= _widths.Length)
			{
				return 0;
			}
			return _widths[code];
		}

		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			return (int)(getWidthOfCode(getCode(ch)) * size);
		}

		public override bool getSupportsCodePoint(int code_point)
		{
			return getWidthOfCode(getCode(code_point)) > 0;
		}

		public override int getKerningX(int c1, int c2)
		{
			int code1 = getCode(c1);
			int code2 = getCode(c2);
			if (code1 == NO_CODE || code2 == NO_CODE)
			{
				return 0;
			}
			return base.getKerningX(code1, code2);
		}

		public override bool getIsUnicode()
		{
			return false;
		}

		public override bool isBuiltIn()
		{
			return true;
		}
	}
}
