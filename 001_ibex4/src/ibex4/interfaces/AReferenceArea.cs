namespace ibex4.interfaces
{
	/// <summary>
	/// Marks a formatting object or area that establishes a reference area (regions, block-containers, inline-containers, table cells and captions, fixed pages): offsets of its descendants are measured from it, and floats are attached to it.
	/// </summary>
	internal interface AReferenceArea
	{
	}
}
