using System;
using ibex4;

/// <summary>
///
/// A <code>Page Number Formatter</code> allows the client
/// to programmatically change page numbers.
///
/// This implementation prefixes the page number with the
/// number format it was requested in.
/// 
/// </summary>
public class PageNumberFormatter: IPageNumberFormatCallback
{
	public System.String Format(System.String number_format, int page_number)
	{
		System.String new_page = "x:(" + number_format + ")" + System.Convert.ToString(page_number);

		return new_page;
	}
}
