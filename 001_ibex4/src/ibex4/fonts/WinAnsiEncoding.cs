/*
 * Maps between WinAnsiEncoding codes 0–255, their glyph names and their Unicode code points. The
 * names are fixed here, while the Unicode values are filled in once by the static constructor,
 * which decodes each named code through code page 1252. Lookups work in both directions, and an
 * unknown value gives 0, null or -1 depending on the method.
 */
using System.Collections.Generic;
using System.Text;

namespace ibex4.fonts
{
	/// <summary>
	/// PDF's WinAnsiEncoding (Windows code page 1252): for each code the glyph name and the
	/// Unicode code point. Codes the encoding leaves unused, and the control codes, are "notdef".
	/// </summary>
	internal static class WinAnsiEncoding
	{
		/// <summary>
		/// There are 256 entries, indexed by code. A few names repeat, such as "space" and "hyphen"
		/// at 32/160 and 45/173, but their Unicode values differ because they come from the code
		/// page.
		/// </summary>
		private static readonly string[] NAMES = new string[]
		{
			"notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef",
			"notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef",
			"notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef",
			"notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef", "notdef",
			"space", "exclam", "quotedbl", "numbersign", "dollar", "percent", "ampersand", "quotesingle",
			"parenleft", "parenright", "asterisk", "plus", "comma", "hyphen", "period", "slash",
			"zero", "one", "two", "three", "four", "five", "six", "seven",
			"eight", "nine", "colon", "semicolon", "less", "equal", "greater", "question",
			"at", "A", "B", "C", "D", "E", "F", "G",
			"H", "I", "J", "K", "L", "M", "N", "O",
			"P", "Q", "R", "S", "T", "U", "V", "W",
			"X", "Y", "Z", "bracketleft", "backslash", "bracketright", "asciicircum", "underscore",
			"grave", "a", "b", "c", "d", "e", "f", "g",
			"h", "i", "j", "k", "l", "m", "n", "o",
			"p", "q", "r", "s", "t", "u", "v", "w",
			"x", "y", "z", "braceleft", "bar", "braceright", "asciitilde", "notdef",
			"Euro", "notdef", "quotesinglbase", "florin", "quotedblbase", "ellipsis", "dagger", "daggerdbl",
			"circumflex", "perthousand", "Scaron", "guilsinglleft", "OE", "notdef", "Zcaron", "notdef",
			"notdef", "quoteleft", "quoteright", "quotedblleft", "quotedblright", "bullet", "endash", "emdash",
			"tilde", "trademark", "scaron", "guilsinglright", "oe", "notdef", "zcaron", "Ydieresis",
			"space", "exclamdown", "cent", "sterling", "currency", "yen", "brokenbar", "section",
			"dieresis", "copyright", "ordfeminine", "guillemotleft", "logicalnot", "hyphen", "registered", "macron",
			"degree", "plusminus", "twosuperior", "threesuperior", "acute", "mu", "paragraph", "periodcentered",
			"cedilla", "onesuperior", "ordmasculine", "guillemotright", "onequarter", "onehalf", "threequarters", "questiondown",
			"Agrave", "Aacute", "Acircumflex", "Atilde", "Adieresis", "Aring", "AE", "Ccedilla",
			"Egrave", "Eacute", "Ecircumflex", "Edieresis", "Igrave", "Iacute", "Icircumflex", "Idieresis",
			"Eth", "Ntilde", "Ograve", "Oacute", "Ocircumflex", "Otilde", "Odieresis", "multiply",
			"Oslash", "Ugrave", "Uacute", "Ucircumflex", "Udieresis", "Yacute", "Thorn", "germandbls",
			"agrave", "aacute", "acircumflex", "atilde", "adieresis", "aring", "ae", "ccedilla",
			"egrave", "eacute", "ecircumflex", "edieresis", "igrave", "iacute", "icircumflex", "idieresis",
			"eth", "ntilde", "ograve", "oacute", "ocircumflex", "otilde", "odieresis", "divide",
			"oslash", "ugrave", "uacute", "ucircumflex", "udieresis", "yacute", "thorn", "ydieresis",
		};

		/// <summary>
		/// Stays 0 for every "notdef" code.
		/// </summary>
		private static readonly int[] UNICODES = new int[256];
		/// <summary>
		/// Maps the reverse direction, from a Unicode code point to a code.
		/// </summary>
		private static readonly Dictionary<int, int> ANSI_FOR_UNICODE = new Dictionary<int, int>();

		static WinAnsiEncoding()
		{
			Encoding cp1252 = CodePageTables.getEncoding(1252);
			for (int code = 0; code < NAMES.Length; code++)
			{
				if ("notdef".Equals(NAMES[code]))
				{
					continue;
				}
				// Decodes the single byte and takes its first UTF-16 unit; for example, code 0x80
				// gives U+20AC.
				int unicode = cp1252.GetString(new byte[] { (byte)code })[0];
				UNICODES[code] = unicode;
				// If two codes share a Unicode value, the lower code is kept.
				if (!ANSI_FOR_UNICODE.ContainsKey(unicode))
				{
					ANSI_FOR_UNICODE.Add(unicode, code);
				}
			}
		}

		/** the number of codes */
		public static int size()
		{
			return NAMES.Length;
		}

		/** @return the Unicode code point of the code, 0 for an unused code */
		public static int getUnicodeForAnsi(int code)
		{
			// Guards against codes outside 0–255.
			if (code < 0 || code >= UNICODES.Length)
			{
				return 0;
			}
			return UNICODES[code];
		}

		/** @return the glyph name of the code ("notdef" for an unused code), null outside the encoding */
		public static string getUnicodeNameForAnsi(int code)
		{
			if (code < 0 || code >= NAMES.Length)
			{
				return null;
			}
			return NAMES[code];
		}

		/** @return the code of the Unicode code point, -1 if the encoding has none */
		public static int getAnsiForUnicode(int code_point)
		{
			int code;
			// -1 equals NO_CODE in LogicalType1FontBase, so its getCode can return this result
			// directly.
			if (ANSI_FOR_UNICODE.TryGetValue(code_point, out code))
			{
				return code;
			}
			return -1;
		}
	}
}
