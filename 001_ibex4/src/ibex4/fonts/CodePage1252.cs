using System.Collections.Generic;

namespace ibex4.fonts
{
	/// <summary>
	/// Windows code page 1252: the code of each Unicode character it encodes.
	/// </summary>
	internal static class CodePage1252
	{
		private static readonly Dictionary<int, int> _unicode_to_glyph_index = CodePageTables.unicodeToCode(1252);

		/** @return the code of the character in this code page, 0 if it has none */
		public static int getGlyphIndex(int code_point)
		{
			// Code 0 doubles as the answer for characters this page lacks, so callers cannot tell
			// code 0 from absent.
			int code;
			if (_unicode_to_glyph_index.TryGetValue(code_point, out code))
			{
				return code;
			}
			// A miss is reported as 0 rather than an exception, so unmapped characters need no
			// handling by callers.
			return 0;
		}
	}
}
