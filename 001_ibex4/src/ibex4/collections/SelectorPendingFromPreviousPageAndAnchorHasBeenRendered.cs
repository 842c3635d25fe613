using System;

using ibex4.formattingobjects;

namespace ibex4.collections
{
	/// <summary>
	/// Selects the footnote bodies (or footnotes) that were held over from a previous page
	/// and whose anchor (the footnote's inline) has already been rendered.
	/// </summary>
	internal class SelectorPendingFromPreviousPageAndAnchorHasBeenRendered : ListSelector
	{
		public SelectorPendingFromPreviousPageAndAnchorHasBeenRendered()
		{
		}

		public override bool include_in_subset(object test)
		{
			FOFootnote footnote = SelectorPendingFromPreviousPage.footnoteOf(test);
			return footnote != null
				&& footnote.getPendingFromPreviousPage()
				&& footnote.getAnchorHasBeenRendered();
		}
	}
}
