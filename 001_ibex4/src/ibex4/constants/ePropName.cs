namespace ibex4.constants
{
	/// <summary>
	/// Property ids of the shorthands (ShorthandExpanderCache indexes its expanders by them) and of the
	/// properties FOLine and InlineSpaceResolver2 read; each is the id that Ids gives.
	/// </summary>
	internal static class ePropName
	{
		public const short Background = Ids.BACKGROUND;
		public const short BackgroundPosition = Ids.BACKGROUND_POSITION;
		public const short Border = Ids.BORDER;
		public const short BorderBottom = Ids.BORDER_BOTTOM;
		public const short BorderColor = Ids.BORDER_COLOR;
		public const short BorderLeft = Ids.BORDER_LEFT;
		public const short BorderRight = Ids.BORDER_RIGHT;
		public const short BorderStyle = Ids.BORDER_STYLE;
		public const short BorderSpacing = Ids.BORDER_SPACING;
		public const short BorderTop = Ids.BORDER_TOP;
		public const short BorderWidth = Ids.BORDER_WIDTH;
		public const short BorderBreak = Ids.BORDER_BREAK;
		public const short TextDecoration = Ids.TEXT_DECORATION;
		public const short Font = Ids.FONT;
		public const short Margin = Ids.MARGIN;
		public const short Padding = Ids.PADDING;
		public const short PageBreakAfter = Ids.PAGE_BREAK_AFTER;
		public const short PageBreakBefore = Ids.PAGE_BREAK_BEFORE;
		public const short BreakInside = Ids.PAGE_BREAK_INSIDE;
		public const short Position = Ids.POSITION;
		public const short Size = Ids.SIZE;
		public const short VerticalAlign = Ids.VERTICAL_ALIGN;
		public const short Whitespace = Ids.WHITE_SPACE;
		public const short BleedWidth = Ids.IBEX_BLEED_WIDTH;
		public const short TrimWidth = Ids.IBEX_TRIM_WIDTH;
		public const short FONT_SIZE = Ids.FONT_SIZE;
		public const short WRITING_MODE = Ids.WRITING_MODE;
		public const short Clear = Ids.CLEAR;
		// whether a line may wrap
		public const short WHITESPACE = Ids.WRAP_OPTION;
		// the space on the left and right of an inline, whose precedence the space resolver reads
		public const short SpacePrecedenceLeft = Ids.SPACE_START;
		public const short SpacePrecedenceRight = Ids.SPACE_END;
	}
}
