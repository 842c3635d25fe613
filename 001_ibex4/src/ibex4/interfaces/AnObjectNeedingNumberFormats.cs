namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a formatting object whose text is a number formatted with the page sequence's number format (page-number and its citations).
	/// </summary>
	internal interface AnObjectNeedingNumberFormats
	{
	}
}
