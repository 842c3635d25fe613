using ibex4.constants;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Ids of the text-decoration properties a word break reads.
	/// </summary>
	internal static class PropIndex
	{
		public const short text_decoration = Ids.TEXT_DECORATION_UNDERLINE;
		public const short text_decoration_overline = Ids.TEXT_DECORATION_OVERLINE;
		public const short text_decoration_line_through = Ids.TEXT_DECORATION_LINE_THROUGH;
	}
}
