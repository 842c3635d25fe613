using System.Collections.Generic;

namespace ibex4.fonts
{
	/// <summary>
	/// Windows code page 1251: the code of each Unicode character it encodes.
	/// </summary>
	internal static class CodePage1251
	{
		private static readonly Dictionary<int, int> _unicode_to_glyph_index = CodePageTables.unicodeToCode(1251);

		/** @return the code of the character in this code page, 0 if it has none */
		public static int getGlyphIndex(int code_point)
		{
			int code;
			if (_unicode_to_glyph_index.TryGetValue(code_point, out code))
			{
				return code;
			}
			return 0;
		}
	}
}
