namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a formatting object which should have no content of its own (fo:leader): character data inside it is not placed.
	/// </summary>
	internal interface AnObjectWhichShouldBeEmpty
	{
	}
}
