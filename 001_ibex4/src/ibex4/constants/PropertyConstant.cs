namespace ibex4.constants
{
	/// <summary>
	/// Property ids under the names the background, inline-marker and table-and-caption code use; each is the id that Ids gives.
	/// </summary>
	internal static class PropertyConstant
	{
		public const short BACKGROUND_IMAGE = Ids.BACKGROUND_IMAGE;
		public const short BACKGROUND_POSITION_HORIZONTAL = Ids.BACKGROUND_POSITION_HORIZONTAL;
		public const short BACKGROUND_POSITION_VERTICAL = Ids.BACKGROUND_POSITION_VERTICAL;
		public const short BACKGROUND_REPEAT = Ids.BACKGROUND_REPEAT;
		public const short BORDER = Ids.BORDER;
		public const short PADDING = Ids.PADDING;
		public const short INLINE_PROGRESSION_DIMENSION = Ids.INLINE_PROGRESSION_DIMENSION;
		// the optimum component of a length range
		public const short INLINE_PROGRESSION_DIMENSION_OPTIMUM = Ids.OPTIMUM;
		// the stacking layer of a background is its z-index
		public const short LAYER = Ids.Z_INDEX;
	}
}
