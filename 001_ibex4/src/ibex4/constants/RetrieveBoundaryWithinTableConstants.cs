namespace ibex4.constants
{
	/// <summary>
	/// The values of retrieve-boundary-within-table (XSL-FO 1.1, 7.24.6).
	/// </summary>
	internal static class RetrieveBoundaryWithinTableConstants
	{
		public const string TABLE = "table";
		public const string TABLE_FRAGMENT = "table-fragment";
		public const string PAGE = "page";
	}
}
