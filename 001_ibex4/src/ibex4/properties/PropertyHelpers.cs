namespace ibex4.properties
{
	/// <summary>
	///  Static helpers for property handling, imported with 'using static' by the table classes.
	///  The table code calls none of them at present (the border collapsing it uses lives on FOTable).
	/// </summary>
	internal static class PropertyHelpers
	{
	}
}
