namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a property whose value is kept as written and never parsed as an expression (destinations, titles, trim and bleed widths and other ibex: settings).
	/// </summary>
	internal interface NotParseable
	{
	}
}
