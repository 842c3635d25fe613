namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a formatting object whose character data is not a block of its own but is placed in the lines of the containing block (fo:inline, fo:footnote).
	/// </summary>
	internal interface ITextGoesInParentBlock
	{
	}
}
