namespace ibex4.formattingobjects{

    internal class StateSummary {
	
	/// <summary>
	/// Counts only within the current page sequence. The logical page number counts across
	/// sequences.
	/// </summary>
	private int _pagesAllocatedFromSequence=0;
	
	private bool _isFirstPageInPageSequence=false;
	private bool _isLastPageInPageSequence=false;

	private int _logical_page_number;
	private bool _isBlankPage=false;
	
	public StateSummary(){ }

	/// <summary>
	/// A new page is never the first page, so the flag is cleared and the count goes up by one.
	/// </summary>
	public void updateForNewPageCreation() {
		_isFirstPageInPageSequence=false;
			_pagesAllocatedFromSequence++;
		}
	
	/** Returns the number of pages that have been allocated from the current page sequence.
	 This is distinct from the logical page number, which counts across multiple page
	 sequences. */
	public int getPagesAllocatedFromSequence() {
		return _pagesAllocatedFromSequence;
	}
	
	/** Returns whether the current page is an odd page, based on the logical page number. */
	public bool isOddPage() {
		// Zero and negative values work: 3 and -1 are odd, 0 and 2 are even.
		return (_logical_page_number % 2 != 0);
	}
	
	public bool isFirstPageInPageSequence()
	{
		return _isFirstPageInPageSequence;
	}
	   
	public bool isLastPageInPageSequence()
	{
		return _isLastPageInPageSequence;
	}

	public bool isBlankPage()
	{
		return _isBlankPage;
	}

	public void setIsFirstPageInSequence(bool isFirst)
	{
		_isFirstPageInPageSequence=isFirst;
	}

	public void setIsLastPageInSequence(bool isLast)
	{
		_isLastPageInPageSequence=isLast;
	}

	public void setIsBlankPage(bool isBlank)
	{
		_isBlankPage=isBlank;
	}
	
	public void setLogicalPageNumber(int value) {
		_logical_page_number = value;
	}
	
	
    }
}
