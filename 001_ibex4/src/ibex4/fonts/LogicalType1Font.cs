/*
 * Wraps a Type 1 font read from a PFB/PFM pair, copying its name, ascender, descender and cap
 * height at construction and asking the source for everything else on demand. A character is first
 * turned into a single-byte code with getCode, and widths and kerning are then looked up by that
 * code.
 */
namespace ibex4.fonts
{
	/// <summary>
	/// A Type 1 font read from a PFB/PFM file pair, to be embedded in the PDF. Codes, widths,
	/// kerning and the other metrics come from the PFM file.
	/// </summary>
	internal class LogicalType1Font : LogicalType1FontBase
	{
		private Type1FileInMemory _source;

		public LogicalType1Font(Type1FileInMemory source)
		{
			_source = source;
			string name = source.getFontName();
			// A null font name is passed on unchanged.
			if (name != null)
			{
				// a PDF base font name has no spaces
				name = name.Replace(" ", "");
			}
			setBaseFont(name);
			setAscender(source.getAscender());
			setDescender(source.getDescender());
			setCapHeight(source.getCapHeight());
		}

		public Type1FileInMemory getSourceFont()
		{
			return _source;
		}

		public override string getSourceFileName()
		{
			return _source.getFileName();
		}

		public override bool isBuiltIn()
		{
			return false;
		}

		public override bool getIsSymbol()
		{
			// Type1FileReader sets the Adobe Roman flag before building this font, so this value
			// is settled.
			return !_source.getIsAdobeRoman();
		}

		public override int getCode(int code_point)
		{
			int code = _source.translate(code_point);
			// The source answers 0 for a character it cannot map, so 0 only counts as a code for
			// code point 0; for example, 'A' translating to 0 gives NO_CODE.
			if (code == 0 && code_point != 0)
			{
				return NO_CODE;
			}
			return code;
		}

		protected override int getWidthOfCode(int code)
		{
			// NO_CODE gets width 0, which also makes getSupportsCodePoint in the base report
			// false.
			if (code == NO_CODE)
			{
				return 0;
			}
			return _source.getWidthOf(code, 1);
		}

		public override int getKerningX(int c1, int c2)
		{
			// Kerning pairs are looked up by code, not by character, and come from the source
			// rather than the base class's table.
			int code1 = getCode(c1);
			int code2 = getCode(c2);
			if (code1 == NO_CODE || code2 == NO_CODE)
			{
				return 0;
			}
			return _source.getKerningX(code1, code2);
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
	}
}
