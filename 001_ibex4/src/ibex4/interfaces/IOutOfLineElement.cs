namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a formatting object placed out of the normal flow of lines and blocks (floats).
	/// </summary>
	internal interface IOutOfLineElement
	{
	}
}
