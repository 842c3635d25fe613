using ibex4.collections;
using ibex4.formattingobjects.tables;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Decides which parts of a table's decoration the table itself draws.
	/// </summary>
	internal static class BorderEval
	{
		/// <summary>
		/// true when the table draws only its background: in the collapsing border
		/// model the table's borders are merged into the borders of its outer cells,
		/// which draw them, so the table must not draw them again.
		/// </summary>
		public static bool getIsBackgroundOnly(AreaStack stack, FOTable table)
		{
			if (table == null)
			{
				return true;
			}
			return table.getBordersAreCollapsed();
		}
	}
}
