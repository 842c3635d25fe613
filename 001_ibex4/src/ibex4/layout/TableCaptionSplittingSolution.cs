/*
 * Block splitting solution for a table caption, adding nothing to the base.
 */
using ibex4.logical;

namespace ibex4.layout
{
	internal class TableCaptionSplittingSolution : BlockSplittingSolution
	{
		public TableCaptionSplittingSolution(ObjectWithAttributes splitee)
			: base(splitee)
		{
		}
	}
}
