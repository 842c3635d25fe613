/*
 * Maps the names ObjectWithAttributes uses to constants in Ids, so that code using either name
 * reads the same slot. Some ids appear under more than one name. The suffixed border-width and
 * padding names equal the plain ones, and keep-together and keep-with-previous share the same
 * three component ids. Two names share Ids.MAX. A switch or dictionary keyed on these constants
 * therefore cannot hold two aliases of one id.
 */
using ibex4.constants;

namespace ibex4.logical
{
	/// <summary>
	/// Property ids under the names ObjectWithAttributes uses; each is the id that Ids gives the property.
	/// A suffix such as _LENGTH_CONDITIONAL names the kind of value the property holds, not another property.
	/// </summary>
	internal static class PropertyIDs
	{
		/// <summary>
		/// In this first block each constant keeps the same name as its Ids constant, in
		/// alphabetical order up to Z_INDEX.
		/// </summary>
		public const short ABSOLUTE_POSITION = Ids.ABSOLUTE_POSITION;
		public const short BACKGROUND_COLOR = Ids.BACKGROUND_COLOR;
		public const short BACKGROUND_IMAGE = Ids.BACKGROUND_IMAGE;
		public const short BLOCK_PROGRESSION_DIMENSION = Ids.BLOCK_PROGRESSION_DIMENSION;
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
		public const short BREAK_AFTER = Ids.BREAK_AFTER;
		public const short BREAK_BEFORE = Ids.BREAK_BEFORE;
		public const short COLOR = Ids.COLOR;
		public const short DIRECTION = Ids.DIRECTION;
		public const short END_INDENT = Ids.END_INDENT;
		public const short EXTERNAL_DESTINATION = Ids.EXTERNAL_DESTINATION;
		public const short FONT_SIZE = Ids.FONT_SIZE;
		public const short ID = Ids.ID;
		public const short INTERNAL_DESTINATION = Ids.INTERNAL_DESTINATION;
		public const short KEEP_TOGETHER = Ids.KEEP_TOGETHER;
		public const short KEEP_WITH_NEXT = Ids.KEEP_WITH_NEXT;
		public const short KEEP_WITH_PREVIOUS = Ids.KEEP_WITH_PREVIOUS;
		public const short LETTER_SPACING = Ids.LETTER_SPACING;
		public const short MARKER_CLASS_NAME = Ids.MARKER_CLASS_NAME;
		public const short MAXIMUM = Ids.MAXIMUM;
		public const short MINIMUM = Ids.MINIMUM;
		public const short OPTIMUM = Ids.OPTIMUM;
		public const short ORPHANS = Ids.ORPHANS;
		public const short REFERENCE_ORIENTATION = Ids.REFERENCE_ORIENTATION;
		public const short SPAN = Ids.SPAN;
		public const short START_INDENT = Ids.START_INDENT;
		public const short TEXT_ALIGN = Ids.TEXT_ALIGN;
		public const short TEXT_ALIGN_LAST = Ids.TEXT_ALIGN_LAST;
		public const short WHITE_SPACE_TREATMENT = Ids.WHITE_SPACE_TREATMENT;
		public const short WIDOWS = Ids.WIDOWS;
		public const short WRITING_MODE = Ids.WRITING_MODE;
		public const short Z_INDEX = Ids.Z_INDEX;
		/// <summary>
		/// This equals BORDER_BEFORE_WIDTH above, and the next three match the other border widths
		/// the same way. Reading either name gets the same value, so a change to one is seen
		/// through both.
		/// </summary>
		public const short BORDER_BEFORE_WIDTH_LENGTH_CONDITIONAL = Ids.BORDER_BEFORE_WIDTH;
		public const short BORDER_AFTER_WIDTH_LENGTH_CONDITIONAL = Ids.BORDER_AFTER_WIDTH;
		public const short BORDER_START_WIDTH_LENGTH_CONDITIONAL = Ids.BORDER_START_WIDTH;
		public const short BORDER_END_WIDTH_LENGTH_CONDITIONAL = Ids.BORDER_END_WIDTH;
		/// <summary>
		/// Only the left and right margins have a suffixed alias here; there are none for the top,
		/// bottom, start or end margins.
		/// </summary>
		public const short MARGIN_LEFT_LENGTH_PERCENTAGE = Ids.MARGIN_LEFT;
		public const short MARGIN_RIGHT_LENGTH_PERCENTAGE = Ids.MARGIN_RIGHT;
		/// <summary>
		/// These padding aliases map to PADDING_TOP, PADDING_BOTTOM, PADDING_START and PADDING_END,
		/// and no plain padding name is declared in this class.
		/// </summary>
		public const short PADDING_TOP_LENGTH_CONDITIONAL_PERCENTAGE = Ids.PADDING_TOP;
		public const short PADDING_BOTTOM_LENGTH_CONDITIONAL_PERCENTAGE = Ids.PADDING_BOTTOM;
		public const short PADDING_START_LENGTH_CONDITIONAL_PERCENTAGE = Ids.PADDING_START;
		public const short PADDING_END_LENGTH_CONDITIONAL_PERCENTAGE = Ids.PADDING_END;
		// the font size once calculated, cached on the object
		public const short INTERNAL_FONT_SIZE = Ids.CALCULATED_FONT_SIZE;
		// components of keep-together, keep-with-previous
		public const short KEEP_TOGETHER_WITHIN_LINE = Ids.WITHIN_LINE;
		/// <summary>
		/// The keep-together components are the shared Ids.WITHIN_ ids, not ids of their own. An id
		/// alone therefore does not say which keep property it came from.
		/// </summary>
		public const short KEEP_TOGETHER_WITHIN_COLUMN = Ids.WITHIN_COLUMN;
		public const short KEEP_TOGETHER_WITHIN_PAGE = Ids.WITHIN_PAGE;
		/// <summary>
		/// These have the same values as the three KEEP_TOGETHER_WITHIN_ constants above. For
		/// example, KEEP_WITH_PREVIOUS_WITHIN_PAGE == KEEP_TOGETHER_WITHIN_PAGE.
		/// </summary>
		public const short KEEP_WITH_PREVIOUS_WITHIN_LINE = Ids.WITHIN_LINE;
		public const short KEEP_WITH_PREVIOUS_WITHIN_COLUMN = Ids.WITHIN_COLUMN;
		public const short KEEP_WITH_PREVIOUS_WITHIN_PAGE = Ids.WITHIN_PAGE;
		// no property of the table carries these: Ids.MAX is past the last id, so they match no property
		public const short INTERNAL_INHERITED_FROM_INLINE_TO_ANY = Ids.MAX;
		/// <summary>
		/// This has the same value as INTERNAL_INHERITED_FROM_INLINE_TO_ANY, so the two compare
		/// equal and cannot be told apart by id.
		/// </summary>
		public const short INLINE_END_EDGE = Ids.MAX;
	}
}
