using ibex4.constants;

namespace ibex4.bidi
{
	/// <summary>
	/// Classifies a Unicode code point by the script (Unicode block) it belongs to, so that
	/// the text code can tell which characters need the bidi algorithm or shaping.
	/// </summary>
	internal static class ControlCodeUtils
	{
		/// <summary>
		/// the script of a code point; latin for anything not listed
		/// (conjoining Hangul jamo, which must be shaped into syllables, are <c>hangul</c>;
		/// precomposed syllables are <c>cjk</c>; ideographic variation selectors, which select
		/// Han glyphs, are <c>han_han</c>; emoji skin tone modifiers are <c>emojiskintone</c>)
		/// </summary>
		public static elang getLanguage(int ch)
		{
			if (ch < 0x0370)
			{
				return elang.latin;
			}
			if (ch <= 0x03FF || (ch >= 0x1F00 && ch <= 0x1FFF))
			{
				return elang.greek;
			}
			if (ch <= 0x052F || (ch >= 0x2DE0 && ch <= 0x2DFF) || (ch >= 0xA640 && ch <= 0xA69F) || (ch >= 0x1C80 && ch <= 0x1C8F))
			{
				return elang.cyrillic;
			}
			if (ch <= 0x058F || (ch >= 0xFB13 && ch <= 0xFB17))
			{
				return elang.armenian;
			}
			if (ch <= 0x05FF || (ch >= 0xFB1D && ch <= 0xFB4F))
			{
				return elang.hebrew;
			}
			if (ch <= 0x06FF || (ch >= 0x0750 && ch <= 0x077F) || (ch >= 0x0870 && ch <= 0x08FF)
				|| (ch >= 0xFB50 && ch <= 0xFDFF) || (ch >= 0xFE70 && ch <= 0xFEFF))
			{
				return elang.arabic;
			}
			if (ch <= 0x074F || (ch >= 0x0860 && ch <= 0x086F))
			{
				return elang.syriac;
			}
			if (ch >= 0x0780 && ch <= 0x07BF)
			{
				return elang.thaana;
			}
			if (ch >= 0x07C0 && ch <= 0x07FF)
			{
				return elang.nko;
			}
			if (ch >= 0x0F00 && ch <= 0x0FFF)
			{
				return elang.tibetan;
			}
			if ((ch >= 0x1100 && ch <= 0x11FF) || (ch >= 0xA960 && ch <= 0xA97F) || (ch >= 0xD7B0 && ch <= 0xD7FF))
			{
				return elang.hangul;
			}
			if ((ch >= 0x1400 && ch <= 0x167F) || (ch >= 0x18B0 && ch <= 0x18FF))
			{
				return elang.unified_canadian_aboriginal;
			}
			if ((ch >= 0x2E80 && ch <= 0x2FDF) || (ch >= 0x2FF0 && ch <= 0x9FFF) || (ch >= 0xAC00 && ch <= 0xD7AF)
				|| (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFE30 && ch <= 0xFE4F) || (ch >= 0xFF00 && ch <= 0xFFEF)
				|| (ch >= 0x20000 && ch <= 0x3FFFF))
			{
				return elang.cjk;
			}
			if (ch >= 0x1F3FB && ch <= 0x1F3FF)
			{
				return elang.emojiskintone;
			}
			if (ch >= 0xE0100 && ch <= 0xE01EF)
			{
				return elang.han_han;
			}
			return elang.latin;
		}
	}
}
