using ibex4.constants;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Property ids under the names the conditional page-master and vertical-alignment code use.
	/// </summary>
	internal static class attribute_names
	{
		public const short BLANK_OR_NOT_BLANK = Ids.BLANK_OR_NOT_BLANK;
		public const short ODD_OR_EVEN = Ids.ODD_OR_EVEN;
		public const short PAGE_POSITION = Ids.PAGE_POSITION;
		// the alignment of the content in the block-progression direction (display-align, XSL-FO 1.1, 7.14.4)
		public const short VERTICAL_ALIGN = Ids.DISPLAY_ALIGN;
	}
}
