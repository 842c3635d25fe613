using ibex4.constants;
using ibex4.regions;

namespace ibex4.formatters
{
	/// <summary>
	/// The outcome of formatting blocks into a region, column or span: how the content ended (the break
	/// that terminated it), whether it overflowed the space available, whether there was no content at all,
	/// how many trailing blocks are kept with what follows, and the span reference area that was filled.
	/// </summary>
	internal class FormattingResult
	{
		/// <summary>The break which ended the formatted content, None if it ended for want of space or content.</summary>
		public BreakType terminating_break_type = BreakType.None;

		/// <summary>Number of trailing blocks which have keep-with-next set and so must move with the following content.</summary>
		public int keep_with_next_blocks_count;

		/// <summary>The span reference area which holds the formatted content, where the formatter created one.</summary>
		public SpanReferenceArea sra;

		/// <summary>True if the content did not fit into the space available.</summary>
		public bool overflow;

		/// <summary>True if there was nothing to format.</summary>
		public bool no_content;

		public FormattingResult()
		{
		}

		/// <summary>
		/// True if the content ended with a break which starts a new page (page, odd-page or even-page),
		/// so no further region of the page should receive content from this flow.
		/// </summary>
		public bool getIsAPageBreak()
		{
			switch (terminating_break_type)
			{
				case BreakType.page_before:
				case BreakType.page_after:
				case BreakType.odd_page:
				case BreakType.even_page:
					return true;
				default:
					return false;
			}
		}
	}
}
