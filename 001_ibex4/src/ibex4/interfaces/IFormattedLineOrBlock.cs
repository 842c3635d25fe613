namespace ibex4.interfaces
{
	/// <summary>
	/// Marks an element of a block's list of formatted content: either a line (FOLine) or a block-level node placed between lines.
	/// </summary>
	internal interface IFormattedLineOrBlock
	{
	}
}
