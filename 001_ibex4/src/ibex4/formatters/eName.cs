using ibex4.constants;

namespace ibex4.formatters
{
	/// <summary>
	/// Property ids under the names the two-column formatter uses.
	/// </summary>
	internal static class eName
	{
		public const short start_indent = Ids.START_INDENT;
	}
}
