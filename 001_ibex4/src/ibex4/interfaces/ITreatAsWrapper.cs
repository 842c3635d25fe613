namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a formatting object that is treated as a wrapper: it contributes properties to its children and no areas of its own (fo:inline, the block-level wrapper placeholder).
	/// </summary>
	internal interface ITreatAsWrapper
	{
	}
}
