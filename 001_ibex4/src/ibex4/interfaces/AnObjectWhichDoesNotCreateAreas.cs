namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a formatting object that creates no areas of its own, only its children do (fo:flow, fo:static-content, an empty span area).
	/// </summary>
	internal interface AnObjectWhichDoesNotCreateAreas
	{
	}
}
