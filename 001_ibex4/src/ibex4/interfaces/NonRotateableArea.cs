namespace ibex4.interfaces
{
	/// <summary>
	/// The size of a page area before any reference-orientation is applied: the width and height,
	/// in millipoints, that the page was given by its page-width and page-height. Percentages that
	/// refer to the non-rotatable width or height of a page are resolved against these.
	/// </summary>
	internal class NonRotateableArea
	{
		/// <summary>width in millipoints</summary>
		public int width;

		/// <summary>height in millipoints</summary>
		public int height;

		public NonRotateableArea()
		{
		}
	}
}
