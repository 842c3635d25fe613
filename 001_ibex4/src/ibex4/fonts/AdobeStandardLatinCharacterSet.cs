/*
 * Answers whether a glyph name is in a fixed set of Latin glyph names. The set is a static HashSet
 * filled once, and a lookup is an exact, case-sensitive string match.
 */
using System.Collections.Generic;

namespace ibex4.fonts
{
	/// <summary>
	/// The glyph names of the Adobe standard Latin character set (the 229 characters of
	/// StandardEncoding, MacRomanEncoding, WinAnsiEncoding and PDFDocEncoding, without the
	/// MacRomanEncoding characters taken from the Symbol font).
	/// </summary>
	internal static class AdobeStandardLatinCharacterSet
	{
		/// <summary>
		/// Built once when the class is first used and never changed afterwards. The default string
		/// comparer is ordinal, so "Euro" matches but "euro" does not. A name listed twice would be
		/// stored once without error.
		/// </summary>
		private static readonly HashSet<string> NAMES = new HashSet<string>()
		{
			"A", "AE", "Aacute", "Acircumflex", "Adieresis", "Agrave", "Aring", "Atilde",
			"B", "C", "Ccedilla", "D", "E", "Eacute", "Ecircumflex", "Edieresis",
			"Egrave", "Eth", "Euro", "F", "G", "H", "I", "Iacute",
			"Icircumflex", "Idieresis", "Igrave", "J", "K", "L", "Lslash", "M",
			"N", "Ntilde", "O", "OE", "Oacute", "Ocircumflex", "Odieresis", "Ograve",
			"Oslash", "Otilde", "P", "Q", "R", "S", "Scaron", "T",
			"Thorn", "U", "Uacute", "Ucircumflex", "Udieresis", "Ugrave", "V", "W",
			"X", "Y", "Yacute", "Ydieresis", "Z", "Zcaron", "a", "aacute",
			"acircumflex", "acute", "adieresis", "ae", "agrave", "ampersand", "aring", "asciicircum",
			"asciitilde", "asterisk", "at", "atilde", "b", "backslash", "bar", "braceleft",
			"braceright", "bracketleft", "bracketright", "breve", "brokenbar", "bullet", "c", "caron",
			"ccedilla", "cedilla", "cent", "circumflex", "colon", "comma", "copyright", "currency",
			"d", "dagger", "daggerdbl", "degree", "dieresis", "divide", "dollar", "dotaccent",
			"dotlessi", "e", "eacute", "ecircumflex", "edieresis", "egrave", "eight", "ellipsis",
			"emdash", "endash", "equal", "eth", "exclam", "exclamdown", "f", "fi",
			"five", "fl", "florin", "four", "fraction", "g", "germandbls", "grave",
			"greater", "guillemotleft", "guillemotright", "guilsinglleft", "guilsinglright", "h", "hungarumlaut", "hyphen",
			"i", "iacute", "icircumflex", "idieresis", "igrave", "j", "k", "l",
			"less", "logicalnot", "lslash", "m", "macron", "minus", "mu", "multiply",
			"n", "nine", "ntilde", "numbersign", "o", "oacute", "ocircumflex", "odieresis",
			"oe", "ogonek", "ograve", "one", "onehalf", "onequarter", "onesuperior", "ordfeminine",
			"ordmasculine", "oslash", "otilde", "p", "paragraph", "parenleft", "parenright", "percent",
			"period", "periodcentered", "perthousand", "plus", "plusminus", "q", "question", "questiondown",
			"quotedbl", "quotedblbase", "quotedblleft", "quotedblright", "quoteleft", "quoteright", "quotesinglbase", "quotesingle",
			"r", "registered", "ring", "s", "scaron", "section", "semicolon", "seven",
			"six", "slash", "space", "sterling", "t", "thorn", "three", "threequarters",
			"threesuperior", "tilde", "trademark", "two", "twosuperior", "u", "uacute", "ucircumflex",
			"udieresis", "ugrave", "underscore", "v", "w", "x", "y", "yacute",
			"ydieresis", "yen", "z", "zcaron", "zero",
		};

		/// <summary>
		/// A null name is answered false before the lookup. For example, contains("germandbls") is
		/// true and contains("Germandbls") is false.
		/// </summary>
		public static bool contains(string glyph_name)
		{
			return glyph_name != null && NAMES.Contains(glyph_name);
		}
	}
}
