/*
 * Regular-expression source strings for parsing property values: word and quoted tokens, and font,
 * colour, length, percentage, border, background and position keywords. The abstract class holds
 * only constants.
 */
namespace ibex4.utils
{
    internal abstract class RegexFactory
    {

  /// <summary>
  /// Alternatives for relative suffixes such as -before or -end. They are unanchored, so a match
  /// can fall anywhere in a name.
  /// </summary>
  public const string Relative = "-after|-before|-start|-end";

  /// <summary>
  /// Any operator, parenthesis, percent sign or listed function name matches, so one hit shows that
  /// a value uses expression syntax.
  /// </summary>
  public const string Expression = "[\\+\\-\\/\\*\\(\\)]|em|min|max|abs|round|floor|ceiling|%|label-end|body-start|from-table-column";

  /// <summary>
  /// Group 1 captures a token that may start with a slash and end with %, such as /12pt or 120%.
  /// Trailing whitespace is consumed but not captured.
  /// </summary>
  public const string WordFollowedByOptionalWhitespace = "(/?[a-z_\\-A-Z0-9]+%?)\\s*";

  public const string WordFollowedByOptionalWhitespaceIncludingDot = "([a-z_\\.\\-A-Z0-9]+%?)";

  public const string WordsInDoubleQuotes = "(?:\"([\\w+|\\s]*)\")";

  public const string WordsInSingleQuotes = "(?:'([\\w+|\\s]*)')";

        /// <summary>
        /// Same as the dot-including word, but it also accepts characters in the CJK Unified
        /// Ideographs range U+4E00 to U+9FFF.
        /// </summary>
        public const string WordFollowedByOptionalWhitespaceIncludingDotWithChinese = "([a-z_\u4e00-\u9fff\\.\\-A-Z0-9]+%?)";

        // Properties

        public const string FontStyle = "^oblique$|^italic$|^backslant$|^roman$";

        public const string QualifiedURL = "^http://|^file://";

        public const string FontSize = "^xx\\-small$|^x\\-small$|^small$|^medium$|^large$|^x\\-large$|^xx\\-large$|^larger$|^smaller$|^\\d+em$|^\\d+pt$|^\\d+pc$|^\\d+%|^\\d+$|^[\\d|\\.]+pt$";

  public const string CommaSplit = "(.*),?";

  /// <summary>
  /// Three alternatives with one capture group each: group 1 for a bare word, group 2 for
  /// double-quoted content and group 3 for single-quoted content. Only the group of the alternative
  /// that matched is set.
  /// </summary>
  public const string Word = "(/?[a-z_\\-A-Z0-9]+%?)\\s*|(?:\"([\\w+|\\s]*)\")|(?:'([\\w+|\\s]*)')";

  public const string WordIncludingDot = "([a-z_\\.\\-A-Z0-9]+%?)|(?:\"([\\w+|\\s]*)\")|(?:'([\\w+|\\s]*)')";

  public const string FontWordsInDoubleQuotes = "(?:\"(.*)\")";

  public const string FontWordsInSingleQuotes = "(?:'(.*)')";

  /// <summary>
  /// Quoted content uses .*, so names with spaces or punctuation are captured. The match is greedy
  /// and runs to the last quote of that kind.
  /// </summary>
  public const string FontWordIncludingDot = "([a-z_\\.\\-A-Z0-9]+%?)|(?:\"(.*)\")|(?:'(.*)')";

        public const string FontWordIncludingDotWithChinese = "([a-z_\u4e00-\u9fff\\.\\-A-Z0-9]+%?)|(?:\"(.*)\")|(?:'(.*)')";

  /// <summary>
  /// Matches the slash form only at the start of the string, such as /14pt or /120%.
  /// </summary>
  public const string LineHeight = "^/\\d+pt|^/\\d+%";

  public const string FontVariant = "^small-caps$";

  public const string FontWeight = "^bold$|^bolder$|^lighter$|^100$|^200$|^300$|^400$|^500$|^600$|^700$|^800$|900$|^inherit$";

  public const string ColorRGB = "black|silver|gray|white|maroon|red|purple|fuchsia|green|lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|pink|orange|magenta|cyan|transparent|yellow|#[0-9a-fA-F]+|rgb\\(*\\)";

        public const string Color_HTML = "black|silver|gray|white|maroon|red|purple|fuchsia|green|lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|pink|orange|magenta|cyan|transparent|yellow";
  
        public const string Color_HashCode = "#[0-9a-fA-F]+";

        public const string Color_RGB_Function = "rgb\\(.*\\)";

        public const string ColorCMYK = "rgb-icc\\(.*\\)";

  /// <summary>
  /// The quote captured in group 1 must reappear through the \1 backreference. So url('a.png')
  /// gives group 1 as ' and group 2 as a.png, and url(a.png) leaves group 1 empty.
  /// </summary>
  public const string SRC_URL = "^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$";

        /// <summary>
        /// Index of the group in SRC_URL matches that holds the URL content.
        /// </summary>
        public const int SRC_URL_CONTENT_GROUP = 2;

  public const string Repeat = "repeat|repeat-x|repeat-y|no-repeat";

  public const string BackgroundAttachment = "scroll|fixed";

  public const string LengthInString = "[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in";

  /// <summary>
  /// Accepts an optional minus, digits and an optional fraction, or a fraction with a leading dot,
  /// so 12, -3.5, 4. and .5 all match. It is unanchored, so it also finds numbers inside longer
  /// strings.
  /// </summary>
  public const string Number = "-?\\d+(\\.\\d*)?|\\.\\d+";

  public const string NumberWithPercent = "-?\\d+(\\.\\d*)?%|\\.\\d+%";

  /// <summary>
  /// Anchored form of Number that must cover the whole string, so 12pt fails while 12 and -0.5
  /// pass.
  /// </summary>
  public const string NumberOnly = "^(-?\\d+(\\.\\d*)?|\\.\\d+)$";

  public const string Length = "^-?\\d+(\\.\\d*)?|\\.\\d+$|^-?\\d+(\\.\\d*)?|\\.\\d+pt$|^-?\\d+(\\.\\d*)?|\\.\\d+mm$|^-?\\d+(\\.\\d*)?|\\.\\d+in$|^-?\\d+(\\.\\d*)?|\\.\\d+cm$|^-?\\d+(\\.\\d*)?|\\.\\d+px$|^-?\\d+(\\.\\d*)?|\\.\\d+pc$";

  public const string BorderWidth = "^thin$|^medium$|^thick$|^-?\\d+(\\.\\d*)?|\\.\\d+$|^-?\\d+(\\.\\d*)?|\\.\\d+pt$|^-?\\d+(\\.\\d*)?|\\.\\d+mm$|^-?\\d+(\\.\\d*)?|\\.\\d+in$|^-?\\d+(\\.\\d*)?|\\.\\d+cm$|^-?\\d+(\\.\\d*)?|\\.\\d+px$|^-?\\d+(\\.\\d*)?|\\.\\d+pc$";

  public const string BorderStyle = "none|hidden|dotted|dashed|solid|double|groove|ridge|inset|outset";

  public const string PercentageInString = "-?\\d+(\\.\\d*)?|\\.\\d+%";

  public const string SinglePercentage = "^-?\\d+(\\.\\d*)?|\\.\\d+%$";

  public const string PercentagePercentage = "-?\\d+(\\.\\d*)?|\\.\\d+%\\s+-?\\d+(\\.\\d*)?|\\.\\d+%";

  public const string SingleLength = "^-?\\d+(\\.\\d*)?|\\.\\d+$|^-?\\d+(\\.\\d*)?|\\.\\d+pt$|^-?\\d+(\\.\\d*)?|\\.\\d+mm$|^-?\\d+(\\.\\d*)?|\\.\\d+in$|^-?\\d+(\\.\\d*)?|\\.\\d+cm$|^-?\\d+(\\.\\d*)?|\\.\\d+px$|^-?\\d+(\\.\\d*)?|\\.\\d+pc$";

  public const string LengthLength = "[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in\\s+[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in";

  public const string LengthPercentage = "[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in\\s+-?\\d+(\\.\\d*)?|\\.\\d+%";

  public const string PercentageLength = "-?\\d+(\\.\\d*)?|\\.\\d+%\\s+[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in";

  public const string TopLeftOrLeftTop = "^top\\s+left$|^left\\s+top$";

  public const string TopOrTopCenterOrCenterTop = "^top$|^top\\s+center$|^center\\s+top$";

  public const string Left = "^left$";

  public const string Right = "^right$";

  public const string Center = "^center$";

  public const string TopRightOrRightTop = "^top\\s+bottom$|^bottom\\s+top$";

  public const string LeftOrLeftCenterOrCenterLeft = "^left$|left\\s+center|center\\s+left";

  public const string CenterOrCenterCenter = "^center$|center\\s+center";

  public const string RightOrRightCenterOrCenterRight = "^right$|right\\s+center|center\\s+right";

  public const string BottomLeftOrLeftBottom = "bottom\\s+left|left\\s+bottom";

  public const string BottomOrBottomCenterOrCenterBottom = "^bottom$|bottom\\s+center|center\\s+bottom";

  public const string BottomRightOrRightBottom = "bottom\\s+right|right\\s+bottom";

    }
}
