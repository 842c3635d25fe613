/*
 * Declares the contracts a host supplies for font bytes, page-number text, progress and temporary
 * file names. It also holds the shared enumerations, the TrueType table tag constants and the
 * internal interfaces that formatting objects implement for splitting, borders, footnotes, forward
 * references, font listing and text extraction. Nothing here has behaviour; the signatures and
 * numeric values are the agreement between callers and implementers. Several enums depend on their
 * zero member being what an unset field holds, and a few give explicit or shared values that code
 * compares against.
 */
namespace ibex4
{
	public interface IFontCallback
	{
		/// <summary>
		/// Returns the whole font as a byte array for the given identifier string.
		/// </summary>
		byte[] getFont(string identifier);
	}

	public interface IPageNumberFormatCallback
	{
		/// <summary>
		/// Turns a page number into text according to the number_format string passed with it.
		/// </summary>
		string Format(string number_format, int page_number);
	}

	public interface IProgressCallback
	{
		/// <summary>
		/// Receives progress as a float value named as a percentage.
		/// </summary>
		void Report(float percentage_complete);
	}

	public interface ITemporaryFileManager
	{
		/// <summary>
		/// Returns a file name the caller can use for temporary storage.
		/// </summary>
		string getFileName();
	}
}

namespace ibex4.constants
{
	enum Baseline
	{
		Dominant,
		BeforeEdge,
		AfterEdge,
		TextBeforeEdge,
		TextAfterEdge,
		Middle,
	}

	/// <summary>
	/// Direction classes of the Unicode bidirectional algorithm, with UNKNOWN first so that a
	/// default-initialised value reads as unclassified.
	/// </summary>
	enum BidiType
	{
		UNKNOWN,
		L,
		LRE,
		LRO,
		R,
		AL,
		RLE,
		RLO,
		PDF,
		EN,
		ES,
		ET,
		AN,
		CS,
		NSM,
		BN,
		B,
		S,
		WS,
		ON,
	}

	enum BreakType
	{
		None,
		column,
		page_before,
		page_after,
		even_page,
		odd_page,
	}

	enum FormattingRule
	{
		unknown,
		one,
		two,
		three,
	}

	enum HeightSource
	{
		FontSize,
		Image,
		InlineContainer,
	}

	/// <summary>
	/// A cached boolean whose zero member is not_yet_evaluated, so a freshly created field means
	/// the test has not been run yet.
	/// </summary>
	enum TriState
	{
		not_yet_evaluated,
		tru,
		flse,
	}

	enum border_collapsed_from
	{
		unknown,
		cell,
		row,
		column,
		body,
		table,
	}

	enum border_side
	{
		top,
		left,
		bottom,
		right,
	}

	/// <summary>
	/// none and hidden take 0 and 1, then INSET is pinned to 3, so the value 2 is not used and the
	/// styles from GROOVE to DOUBLE run 4 to 10 in order.
	/// </summary>
	enum border_style
	{
		none,
		hidden,
		INSET = 3,
		GROOVE,
		OUTSET,
		RIDGE,
		DOTTED,
		DASHED,
		SOLID,
		DOUBLE,
	}

	enum caption_side
	{
		undefined,
		/// <summary>
		/// bottom is pinned to 0, the same value as undefined, so an unset caption side compares
		/// equal to bottom; top, right and left follow as 1, 2 and 3.
		/// </summary>
		bottom = 0,
		top,
		right,
		left,
	}

	enum eAlignmentAction
	{
		none,
		right,
		center,
		justify,
	}

	enum eBaseEmbeddingLevel
	{
		rightToLeft,
		leftToRight,
	}

	enum eBaselineShift
	{
		baseline,
		superscript,
		subscript,
		length,
	}

	enum eColorSpace
	{
		NONE,
		YCBCR_OR_YIQ,
		DEVICEGRAY,
		DEVICERGB,
		DEVICECMYK,
	}

	enum eDocumentColorSpace
	{
		DUNNO,
		RGB,
		CMYK,
	}

	enum eFlowRoutingType
	{
		fo_flow,
		fo_static_content,
	}

	enum eHorizontal
	{
		none,
		left,
		right,
		center,
		justified,
		string_align,
	}

	enum eImageFilter
	{
		NONE,
		DCTDECODE,
		FLATEDECODE,
		CCITTFAXDECODE,
	}

	enum eLeaderStyle
	{
		unknown,
		space,
		solid,
		dots,
		dashes,
		double_line,
	}

	enum eLinefeedTreatment
	{
		ignore = 1,
		preserve,
		treat_as_space,
		/// <summary>
		/// default_value aliases ignore, both being 1; no member is 0, so a default-initialised
		/// field holds a value with no name here.
		/// </summary>
		default_value = 1,
	}

	enum ePageMode
	{
		none,
		outlines,
		thumbs,
		fullscreen,
	}

	enum ePart
	{
		all,
		middle,
		head,
		tail,
	}

	enum ePercentRefersTo
	{
		width,
		height,
		font_size,
		inline_progression_dimension,
		block_progression_dimension,
		content,
		nonrotatable_width,
		nonrotatable_height,
		line_height,
	}

	enum ePositionedByUser
	{
		dunno,
		no,
		yes_absolutely,
	}

	enum ePropertyType
	{
		unknown,
		keep,
		integer,
		uri,
		strng,
		expression,
		number,
		percentage,
		list_of_properties,
		length_in,
		length_pc,
		length_px,
		length_cm,
		length_em,
		length_pt,
		length_mps,
		length_mm,
		length_conditional,
		length_percentage_conditional,
		border_width_length_conditional,
		border_separation_compound,
		color,
	}

	enum eRegionType
	{
		start,
		end,
		before,
		after,
		body,
		footnote,
		footnote_separator,
	}

	enum eRepeatablePageMasterStates
	{
		before_first_call,
		completed,
		running,
		error,
	}

	enum eSeparationModel
	{
		dunno,
		separate,
		collapsed,
	}

	enum eSlice
	{
		leading,
		middle,
		trailing,
		all,
	}

	enum eSpanType
	{
		all,
		none,
	}

	enum eStages
	{
		after_narrow_part,
		doing_last_narrow_block,
		before_last_narrow_block,
	}

	enum eTableMarker
	{
		none,
		row_equivalent,
	}

	enum eTextTransform
	{
		capitalize,
		uppercase,
		lowercase,
	}

	enum eUnits
	{
		NONE,
		MM,
		CM,
		PT,
		IN,
		MPS,
		PC,
		SCALAR,
		PX,
		EM,
		STRING,
		COLOR,
	}

	enum eWhitespaceCollapse
	{
		unknown = 1,
		collapse,
		preserve,
		/// <summary>
		/// default_value aliases collapse, both being 2.
		/// </summary>
		default_value = 2,
	}

	enum eWhitespaceTreatment
	{
		ignore = 1,
		preserve,
		ignore_if_before_linefeed,
		ignore_if_after_linefeed,
		ignore_if_surrounding_linefeed,
		/// <summary>
		/// default_value aliases ignore_if_surrounding_linefeed, both being 5.
		/// </summary>
		default_value = 5,
	}

	enum eWrap
	{
		wrap,
		no_wrap_visible,
		no_wrap_discard,
		no_wrap_error,
	}

	enum elang
	{
		latin,
		greek,
		cyrillic,
		armenian,
		hebrew,
		arabic,
		syriac,
		thaana,
		nko,
		unified_canadian_aboriginal,
		cjk,
		tibetan,
		hangul,
		han_han,
		emojiskintone,
	}

	enum epass_type
	{
		normal,
		table_backgrounds_only,
		table_borders_only,
	}

	enum float_style
	{
		undefined,
		left,
		right,
		before,
		inside,
		outside,
	}

	enum font_type
	{
		undefined,
		builtin,
		truetype,
		type1,
		truetype_from_memory,
		callback_type1,
		callback_truetype,
	}

	enum installed
	{
		dunno,
		yes,
		no,
	}

	enum letter_position
	{
		initial,
		terminal,
		medial,
		isolated,
	}

	enum node_type
	{
		start_element,
		end_element,
		characters,
	}

	enum offset_kind
	{
		normal,
		new_origin,
	}

	enum old_format_result
	{
		undefined,
		overflow,
		page_break,
		page_break_even,
		page_break_odd,
		column_break,
		no_content,
	}

	enum transformation_basis
	{
		parent_object,
		page_viewport_area,
		containing_reference_area,
		/// <summary>
		/// The explicit 4 skips 3, so this member does not follow on from the first three, which
		/// are 0, 1 and 2.
		/// </summary>
		containing_reference_area_including_normals = 4,
	}

	enum type1_pdb_format
	{
		undefined,
		pc,
		raw,
		mac,
	}
}

namespace ibex4.fonts
{
	/// <summary>
	/// The values match the OpenType GPOS lookup type numbers, so they can be compared directly
	/// with the type read from a font.
	/// </summary>
	enum LookupType
	{
		MarkToBase = 4,
		ExtensionPositioning = 9,
	}
}

namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// Four-character OpenType/TrueType table tags for finding tables in a font's table directory;
	/// tags compare case-sensitively, which is why upper-case tags such as GSUB and GPOS sit beside
	/// lower-case ones.
	/// </summary>
	struct TableNames
	{
		public const string OS2 = "OS/2";

		public const string PCLT = "PCLT";

		public const string KERN = "kern";

		public const string FPGM = "fpgm";

		public const string HEAD = "head";

		public const string HHEA = "hhea";

		public const string LOCA = "loca";

		public const string MAXP = "maxp";

		/// <summary>
		/// The trailing space belongs to the tag, keeping it at exactly four characters like every
		/// other tag.
		/// </summary>
		public const string CVT_ = "cvt ";

		public const string PREP = "prep";

		public const string GLYF = "glyf";

		public const string HMTX = "hmtx";

		public const string CMAP = "cmap";

		public const string POST = "post";

		public const string NAME = "name";

		public const string GSUB = "GSUB";

		public const string GPOS = "GPOS";
	}
}

namespace ibex4.interfaces
{
	interface ANamedPDFObject
	{
		string getNamedPDFObjectName();
	}

	/// <summary>
	/// Lets layout ask whether an object may be broken across areas, given the current rendering
	/// and area context.
	/// </summary>
	interface AnObjectWhichCanBeSplit
	{
		bool getCanBeSplit(ibex4.renderer.RenderingContext rc, ibex4.utils.GetAreaContext context);
	}

	/// <summary>
	/// Lets an object paint borders and backgrounds in separate passes: borders go into the segment
	/// list against an area stack, backgrounds against a transformation stack, with background
	/// images gathered into the given list.
	/// </summary>
	interface AnObjectWithBorders
	{
		void getBordersOnly(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack, ibex4.utils.SegmentListWrapper segments);

		void getBackgroundOnly(ibex4.renderer.RenderingContext rc, ibex4.collections.TransformationStack tstack, ibex4.utils.SegmentListWrapper segments, ibex4.formattingobjects.ExtendedList<object> background_image_list);

		string id();

		int getBorderBeforeWidth();

		int getBorderStartWidth();
	}

	interface IBeforePostioningChildBlocks
	{
		void beforePositioningChildBlocks(ibex4.renderer.RenderingContext pc);
	}

	interface IContainBlocks
	{
		void add(ibex4.formattingobjects.BlockLevelNode block);
	}

	/// <summary>
	/// Holds footnotes attached to an object so they can be removed one by one or copied into the
	/// footnote region together and then cleared.
	/// </summary>
	interface IContainFootnotes
	{
		void addFootnote(ibex4.formattingobjects.FOFootnote note);

		void deleteFootnote(ibex4.formattingobjects.FOFootnote note);

		void copyFootnotesToFootnoteRegion(ibex4.renderer.RenderingContext rc, ibex4.regions.FORegion region);

		void clearFootnotes();
	}

	/// <summary>
	/// An object identified by getName whose output is written through the XObject placeholder
	/// given by setPlaceHolder.
	/// </summary>
	interface IContainsForwardReference
	{
		string getName();

		bool isEmpty();

		void setPlaceHolder(ibex4.destinations.pdf.XObjectPlaceHolder obj);
	}

	interface IEnumerateUsedFonts
	{
		/// <summary>
		/// Adds the fonts an object uses to the supplied map, so a caller can gather them across
		/// many objects into one map.
		/// </summary>
		void getFonts(ibex4.renderer.RenderingContext rc, ibex4.collections.ExtendedMap<object, object> putHere);
	}

	/// <summary>
	/// Returns the plain text gathered from an object's child elements.
	/// </summary>
	interface IExtractable
	{
		string extractTextFromChildElements();
	}
}
