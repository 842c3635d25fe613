namespace ibex4.fonts
{
	/// <summary>
	/// Windows code page 42, the symbol character set: a symbol font's codes are single bytes,
	/// which Windows maps to the private use characters U+F000 to U+F0FF. A byte value
	/// given as the character itself is taken as the code too.
	/// </summary>
	internal static class CodePage42
	{
		private const int SYMBOL_BASE = 0xF000;

		/** @return the code of the character in the symbol character set, 0 if it has none */
		public static int getGlyphIndex(int code_point)
		{
			if (code_point >= SYMBOL_BASE && code_point <= SYMBOL_BASE + 0xFF)
			{
				return code_point - SYMBOL_BASE;
			}
			if (code_point >= 0 && code_point <= 0xFF)
			{
				return code_point;
			}
			return 0;
		}
	}
}
