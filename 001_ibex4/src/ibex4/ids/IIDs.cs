/*
 * Gives the shorthand expanders property ids under their own names, each a compile-time constant
 * copied from Ids, so there is no logic and no state here. Several names share one id:
 * AREA_DIVISION is the absolute-position id and STYLE the block-progression-dimension id. A lookup
 * by id therefore cannot tell which name was used, and the names in each such pair cannot both be
 * case labels of one switch.
 */
using ibex4.constants;

namespace ibex4.ids
{
	/// <summary>
	/// Property ids under the names the shorthand expanders use; each is the id that Ids gives the property
	/// the shorthand sets (XSL-FO 1.1, 7.31 and 7.29: white-space, vertical-align, page-break-*, text-decoration, ...).
	/// </summary>
	internal static class IIDs
	{
		/// <summary>
		/// Same id as AREA_DIVISION; writing through either name sets the one property.
		/// </summary>
		public const short ABSOLUTE_POSITION = Ids.ABSOLUTE_POSITION;
		public const short BASELINE_SHIFT = Ids.BASELINE_SHIFT;
		/// <summary>
		/// Same id as STYLE, so both names reach the same property.
		/// </summary>
		public const short BLOCK_PROGRESSION_DIMENSION = Ids.BLOCK_PROGRESSION_DIMENSION;
		/// <summary>
		/// The break ids exist only for the four relative sides; there are no top, bottom, left or
		/// right forms here.
		/// </summary>
		public const short BORDER_AFTER_BREAK = Ids.BORDER_AFTER_BREAK;
		public const short BORDER_BEFORE_BREAK = Ids.BORDER_BEFORE_BREAK;
		public const short BORDER_START_BREAK = Ids.BORDER_START_BREAK;
		public const short BORDER_END_BREAK = Ids.BORDER_END_BREAK;
		/// <summary>
		/// Relative sides (before, after, start, end) and physical sides (top, bottom, left, right)
		/// below are distinct ids, not aliases, so setting one side does not set its counterpart.
		/// </summary>
		public const short BORDER_AFTER_COLOR = Ids.BORDER_AFTER_COLOR;
		public const short BORDER_AFTER_STYLE = Ids.BORDER_AFTER_STYLE;
		public const short BORDER_AFTER_WIDTH = Ids.BORDER_AFTER_WIDTH;
		public const short BORDER_BEFORE_COLOR = Ids.BORDER_BEFORE_COLOR;
		public const short BORDER_BEFORE_STYLE = Ids.BORDER_BEFORE_STYLE;
		public const short BORDER_BEFORE_WIDTH = Ids.BORDER_BEFORE_WIDTH;
		public const short BORDER_END_COLOR = Ids.BORDER_END_COLOR;
		public const short BORDER_END_STYLE = Ids.BORDER_END_STYLE;
		public const short BORDER_END_WIDTH = Ids.BORDER_END_WIDTH;
		public const short BORDER_START_COLOR = Ids.BORDER_START_COLOR;
		public const short BORDER_START_STYLE = Ids.BORDER_START_STYLE;
		public const short BORDER_START_WIDTH = Ids.BORDER_START_WIDTH;
		public const short BORDER_TOP_COLOR = Ids.BORDER_TOP_COLOR;
		public const short BORDER_TOP_STYLE = Ids.BORDER_TOP_STYLE;
		public const short BORDER_TOP_WIDTH = Ids.BORDER_TOP_WIDTH;
		public const short BORDER_BOTTOM_COLOR = Ids.BORDER_BOTTOM_COLOR;
		public const short BORDER_BOTTOM_STYLE = Ids.BORDER_BOTTOM_STYLE;
		public const short BORDER_BOTTOM_WIDTH = Ids.BORDER_BOTTOM_WIDTH;
		public const short BORDER_LEFT_COLOR = Ids.BORDER_LEFT_COLOR;
		public const short BORDER_LEFT_STYLE = Ids.BORDER_LEFT_STYLE;
		public const short BORDER_LEFT_WIDTH = Ids.BORDER_LEFT_WIDTH;
		public const short BORDER_RIGHT_COLOR = Ids.BORDER_RIGHT_COLOR;
		public const short BORDER_RIGHT_STYLE = Ids.BORDER_RIGHT_STYLE;
		public const short BORDER_RIGHT_WIDTH = Ids.BORDER_RIGHT_WIDTH;
		/// <summary>
		/// In XSL-FO, page-break-before and page-break-after set these together with the keep-with
		/// ids below.
		/// </summary>
		public const short BREAK_AFTER = Ids.BREAK_AFTER;
		public const short BREAK_BEFORE = Ids.BREAK_BEFORE;
		public const short DOMINANT_BASELINE = Ids.DOMINANT_BASELINE;
		public const short KEEP_WITH_NEXT = Ids.KEEP_WITH_NEXT;
		public const short KEEP_WITH_PREVIOUS = Ids.KEEP_WITH_PREVIOUS;
		/// <summary>
		/// Margins appear only under physical names, while padding below has both relative and
		/// physical ids.
		/// </summary>
		public const short MARGIN_BOTTOM = Ids.MARGIN_BOTTOM;
		public const short MARGIN_LEFT = Ids.MARGIN_LEFT;
		public const short MARGIN_RIGHT = Ids.MARGIN_RIGHT;
		public const short MARGIN_TOP = Ids.MARGIN_TOP;
		public const short PADDING_AFTER = Ids.PADDING_AFTER;
		public const short PADDING_BEFORE = Ids.PADDING_BEFORE;
		public const short PADDING_BOTTOM = Ids.PADDING_BOTTOM;
		public const short PADDING_END = Ids.PADDING_END;
		public const short PADDING_LEFT = Ids.PADDING_LEFT;
		public const short PADDING_RIGHT = Ids.PADDING_RIGHT;
		public const short PADDING_START = Ids.PADDING_START;
		public const short PADDING_TOP = Ids.PADDING_TOP;
		// vertical-align
		public const short ALIGNMENT_POINT = Ids.ALIGNMENT_BASELINE;
		/// <summary>
		/// Maps to the alignment-adjust id, which is separate from BASELINE_SHIFT above.
		/// </summary>
		public const short ALIGNMENT_POINT_SHIFT = Ids.ALIGNMENT_ADJUST;
		// position
		public const short AREA_DIVISION = Ids.ABSOLUTE_POSITION;
		// page-break-inside
		public const short PAGINATION_OVERFLOW = Ids.KEEP_TOGETHER;
		// white-space
		public const short TREAT_AS_SPACE = Ids.LINEFEED_TREATMENT;
		/// <summary>
		/// These names differ from the properties they give: COLLAPSE_SPACE is white-space-collapse
		/// and TREAT_AROUND_NEWLINE is white-space-treatment.
		/// </summary>
		public const short COLLAPSE_SPACE = Ids.WHITE_SPACE_COLLAPSE;
		public const short TREAT_AROUND_NEWLINE = Ids.WHITE_SPACE_TREATMENT;
		public const short LINE_WRAP = Ids.WRAP_OPTION;
		// text-decoration
		public const short UNDERLINE = Ids.TEXT_DECORATION_UNDERLINE;
		/// <summary>
		/// Underline, overline and line-through each have their own id, so one text-decoration
		/// value may set several of them.
		/// </summary>
		public const short OVERLINE = Ids.TEXT_DECORATION_OVERLINE;
		public const short LINE_THROUGH = Ids.TEXT_DECORATION_LINE_THROUGH;
		// border-spacing sets border-separation and its two components
		public const short BORDER_SPACING = Ids.BORDER_SEPARATION;
		/// <summary>
		/// The horizontal spacing always maps to inline-progression and the vertical spacing to
		/// block-progression; nothing here checks the writing mode.
		/// </summary>
		public const short BORDER_HORIZONTAL_SPACING = Ids.BSEP_INLINE_PROGRESSION_DIRECTION;
		public const short BORDER_VERTICAL_SPACING = Ids.BSEP_BLOCK_PROGRESSION_DIRECTION;
		// the block-progression-dimension of the parent that creates areas
		public const short STYLE = Ids.BLOCK_PROGRESSION_DIMENSION;
		// ibex:bleed-width and ibex:trim-width
		public const short BLEED_TOP = Ids.IBEX_BLEED_TOP_WIDTH;
		/// <summary>
		/// The four bleed sides follow the top, right, bottom, left order, as do the trim sides
		/// below; each side is its own id.
		/// </summary>
		public const short BLEED_RIGHT = Ids.IBEX_BLEED_RIGHT_WIDTH;
		public const short BLEED_BOTTOM = Ids.IBEX_BLEED_BOTTOM_WIDTH;
		public const short BLEED_LEFT = Ids.IBEX_BLEED_LEFT_WIDTH;
		public const short TRIM_TOP = Ids.IBEX_TRIM_TOP_WIDTH;
		public const short TRIM_RIGHT = Ids.IBEX_TRIM_RIGHT_WIDTH;
		public const short TRIM_BOTTOM = Ids.IBEX_TRIM_BOTTOM_WIDTH;
		public const short TRIM_LEFT = Ids.IBEX_TRIM_LEFT_WIDTH;
	}
}
