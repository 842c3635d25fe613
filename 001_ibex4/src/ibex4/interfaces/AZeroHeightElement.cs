namespace ibex4.interfaces
{
	/// <summary>
	/// Marks an inline element that takes no height on the line (an inline float anchor), so the line stackers leave it out of the line height.
	/// </summary>
	internal interface AZeroHeightElement
	{
	}
}
