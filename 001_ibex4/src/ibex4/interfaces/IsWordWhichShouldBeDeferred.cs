namespace ibex4.interfaces
{
	/// <summary>
	/// Marks an inline word whose text is not known until later pages are laid out (page-number citations); a line holding one is written as a deferred object.
	/// </summary>
	internal interface IsWordWhichShouldBeDeferred
	{
	}
}
