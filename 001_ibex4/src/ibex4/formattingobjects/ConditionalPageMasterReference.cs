/*
 * Decides whether a conditional page master applies to the current page. The page-position,
 * odd-or-even and blank-or-not-blank attributes are each compared against the page state, where a
 * null value or "any" skips that test.
 */
using ibex4.logical;
using ibex4.collections;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.formattingobjects
{

internal class ConditionalPageMasterReference : ObjectWithAttributes
{	
	public ConditionalPageMasterReference(RenderingContext rc) : base(rc){}
	
	/// <summary>
	/// acceptRestForAnyPage lets "rest" match first and last pages as well. For example,
	/// page-position "first" with odd-or-even "odd" matches the first page of a sequence whose
	/// logical page number is 3.
	/// </summary>
	public bool matches(StateSummary state, bool acceptRestForAnyPage){
		
		string page_position = get((short)attribute_names.PAGE_POSITION).getString(this);
		string odd_or_even = get((short)attribute_names.ODD_OR_EVEN).getString(this);
		string blank_or_not_blank = get((short)attribute_names.BLANK_OR_NOT_BLANK).getString(this);
		
		if (page_position != null && !page_position.Equals("any")) {
			if (page_position.Equals("first") && !state.isFirstPageInPageSequence()) {
				return false;
			} else if (page_position.Equals("last") && !state.isLastPageInPageSequence()) {
				return false;
			} else if (page_position.Equals("rest")) {
				// Without the flag, "rest" rejects a page that is first or last in its sequence.
				if (!acceptRestForAnyPage  // Support XSL-FO 1.0, Section 5.5.5
						&& (state.isLastPageInPageSequence() || state.isFirstPageInPageSequence())) {
					return false;
				}
			}
		}
		
		
		if (odd_or_even != null && !odd_or_even.Equals("any")) {
			if (odd_or_even.Equals("odd") && !state.isOddPage()) {
				return false;
			} else if (odd_or_even.Equals("even") && state.isOddPage()) {
				return false;
			}
		}
		
		if (blank_or_not_blank != null && !blank_or_not_blank.Equals("any")) {
			if (blank_or_not_blank.Equals("blank") && !state.isBlankPage()) {
				return false;
			} else if (blank_or_not_blank.Equals("not-blank")
					&& state.isBlankPage()) {
				return false;
			}
		}
        // A page-position of "only" passes the earlier tests but is rejected here, so this method
        // never matches it.
        if ("only".Equals(page_position))
        {
            return false;
        }
        return true;
	}
}

}
