/*
 * Assigns a short precision level to each shorthand property. Level 0 stands for a value that was
 * not set through any shorthand.
 */
namespace ibex4.constants
{
    internal class PrecisionLevels
    {
        public static short NOT_FROM_SHORTHAND = 0;

        public static short BACKGROUND = 1;

        /// <summary>
        /// BACKGROUND_POSITION gets 2 and BACKGROUND gets 1, so the narrower shorthand holds the
        /// higher number.
        /// </summary>
        public static short BACKGROUND_POSITION = 2;

        public static short BORDER = 1;

        /// <summary>
        /// The four side-specific border shorthands get 4. BORDER_STYLE, BORDER_WIDTH and
        /// BORDER_COLOR get 2, and BORDER gets 1, so narrower border shorthands hold higher levels.
        /// </summary>
        public static short BORDER_BOTTOM = 4;

        public static short BORDER_TOP = 4;

        public static short BORDER_LEFT = 4;

        public static short BORDER_RIGHT = 4;

        public static short BORDER_STYLE = 2;

        public static short BORDER_WIDTH = 2;

        public static short BORDER_COLOR = 2;

        public static short BLEED_WIDTH = 2;

        public static short TRIM_WIDTH = 2;

        public static short BORDER_SPACING = 1;

        public static short FONT = 1;

        public static short MARGIN = 1;

        public static short PADDING = 1;

        public static short PAGE_BREAK_AFTER = 1;

        public static short PAGE_BREAK_BEFORE = 1;

        public static short PAGE_BREAK_INSIDE = 1;

        public static short POSITION = 1;

        public static short SIZE = 1;

        public static short VERTICAL_ALIGN = 1;

        public static short WHITE_SPACE = 1;
    }
}
