namespace ibex4.constants
{
    /// <summary>
    /// Constants that pertain to Unicode and UTF-8.
    /// </summary>
    internal class Unicode
    {
        /// <summary>
        /// Character code for a non-breaking space.
        /// </summary>
        public const char NON_BREAKING_SPACE = '\u00A0';

        /// <summary>
        /// Character code for the UTF-8 tab character.
        /// </summary>
        public const char TAB = '\u0009';

        /// <summary>
        /// Character code for the UTF-8 linefeed character.
        /// </summary>
        public const char LINEFEED = '\u000A';

        /// <summary>
        /// Character code for the UTF-8 carriage return character.
        /// </summary>
        public const char CARRIAGE_RETURN = '\u000D';

        /// <summary>
        /// Character code for the official Unicode hyphen.
        /// </summary>
        public const char UNICODE_HYPHEN = '\u2010';

        /// <summary>
        /// Character code for the standard, ascii hyphen (same in Unicode and UTF-8).
        /// </summary>
        public const char ASCII_HYPHEN = '\u002D';

        /// <summary>
        /// Character code for a soft hyphen character.
        /// </summary>
        public const char SOFT_HYPHEN = '\u00AD';

        /// <summary>
        /// Character code for the UTF-8 space character.
        /// </summary>
        public const char SPACE = '\u0020';

        /// <summary>
        /// Character code for the Unicode line-breaking character.
        /// </summary>
        public const char UNICODE_LINE_BREAK = '\u2028';

        /// <summary>
        /// Character code for the Unicode paragraph separator character.
        /// </summary>
        public const char UNICODE_PARAGRAPH_SEPARATOR = '\u2029';

        /// <summary>
        /// Character code for the Unicode zero-width space.
        /// </summary>
        public const char ZERO_WIDTH_SPACE = '\u200B';

        /// <summary>
        /// Character code for the Unicode zero-width non-breaking space.
        /// </summary>
        public const char ZERO_WIDTH_NON_BREAKING_SPACE = '\u2060';

        /// <summary>
        /// Plain punctuation characters. AMPERSAND, LESS_THAN and GREATER_THAN are the characters
        /// XML text escapes as &amp;amp;, &amp;lt; and &amp;gt;.
        /// </summary>
        public const char COMMA = ',';

        public const char AMPERSAND = '&';

        public const char LESS_THAN = '<';

        public const char GREATER_THAN = '>';

        public const char PERIOD = '.';

        /// <summary>
        /// Bidirectional embedding and override controls. PDF here means Pop Directional
        /// Formatting, which ends the most recent LRE, RLE, LRO or RLO.
        /// </summary>
        public const char LRE = '\u202A';

        public const char RLE = '\u202B';

        public const char PDF = '\u202C';

        /// <summary>
        /// LRO and RLO force a direction on every character, while LRE and RLE only open an
        /// embedding level.
        /// </summary>
        public const char LRO = '\u202D';

        public const char RLO = '\u202E';

        /// <summary>
        /// The five controls fill U+202A to U+202E with no gaps, so the test MIN &lt;= c &amp;&amp;
        /// c &lt;= MAX matches exactly these five.
        /// </summary>
        public const char BIDI_CONTROL_CODE_MIN = LRE;

        public const char BIDI_CONTROL_CODE_MAX = RLO;

        /// <summary>
        /// Unicode UTF-16 surrogate pairs (start of high range) 0xD800
        /// </summary>
        public const int SURROGATE_HIGH_RANGE_START = 0xD800;

        /// <summary>
        /// Unicode UTF-16 surrogate pairs (end of high range)  0xDBFF
        /// </summary>
        public const int SURROGATE_HIGH_RANGE_END = 0xDBFF;

        /// <summary>
        /// Unicode UTF-16 surrogate pairs (start of low range) 0xDC00
        /// </summary>
        public const int SURROGATE_LOW_RANGE_START = 0xDC00;

        /// <summary>
        /// Unicode UTF-16 surrogate pairs (end of low range) 0xDFFF
        /// </summary>
        public const int SURROGATE_LOW_RANGE_END = 0xDFFF;
    }
}
