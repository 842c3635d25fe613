/*
 * Names the four values of retrieve-position-within-table as constant strings, spelled exactly as
 * they are written in the XSL-FO source.
 */
namespace ibex4.constants
{
	/// <summary>
	/// The values of retrieve-position-within-table (XSL-FO 1.1, 7.24.7).
	/// </summary>
	internal static class RetrievePositionWithinTableConstants
	{
		public const string FIRST_STARTING = "first-starting";
		public const string FIRST_INCLUDING_CARRYOVER = "first-including-carryover";
		public const string LAST_STARTING = "last-starting";
		public const string LAST_ENDING = "last-ending";
	}
}
