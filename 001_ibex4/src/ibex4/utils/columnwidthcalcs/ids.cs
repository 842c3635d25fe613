using ibex4.constants;

namespace ibex4.utils.columnwidthcalcs
{
	/// <summary>
	/// Property ids under the names the column-width calculators use.
	/// </summary>
	internal static class ids
	{
		public const short column_width = Ids.COLUMN_WIDTH;
		public const short Column_Number = Ids.COLUMN_NUMBER;
		public const short Inline_Progression_Dimension = Ids.INLINE_PROGRESSION_DIMENSION;
	}
}
