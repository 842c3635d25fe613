using System;

using ibex4.formattingobjects;

namespace ibex4.collections
{
	/// <summary>
	/// Selects the footnote bodies (or footnotes) that were held over from a previous page.
	/// </summary>
	internal class SelectorPendingFromPreviousPage : ListSelector
	{
		public SelectorPendingFromPreviousPage()
		{
		}

		public override bool include_in_subset(object test)
		{
			FOFootnote footnote = footnoteOf(test);
			return footnote != null && footnote.getPendingFromPreviousPage();
		}

		/// <summary>
		/// The footnote an element of a footnote list stands for: a footnote body's containing
		/// footnote, or the footnote itself.
		/// </summary>
		internal static FOFootnote footnoteOf(object test)
		{
			if (test is FOFootnoteBody)
				return ((FOFootnoteBody)test).containingFootnote;

			return test as FOFootnote;
		}
	}
}
