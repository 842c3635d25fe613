/*
 * Base adaptor for side-by-side table-and-caption layouts. It reports a non-vertical layout, gives
 * null for first and remove_first, and picks a splitting solution by the child's type.
 */
using ibex4.layout;
using ibex4.logical;

namespace ibex4.formattingobjects.tableandcaption
{
	internal abstract class SolutionHelperAdaptor_FOTableAndCaption_horizontal : SolutionHelperAdaptor_FOTableAndCaption
	{
		public SolutionHelperAdaptor_FOTableAndCaption_horizontal(FOTableAndCaption block)
			: base(block)
		{
		}

		public override Solution getClassSpecificSolutionForChild(BlockLevelNode child)
		{
			// A table gets a TableSplittingSolution, a caption gets a
			// TableCaptionSplittingSolution, and any other child gets null.
			if (child is ibex4.formattingobjects.tables.FOTable)
			{
				return new TableSplittingSolution(child);
			}
			else if (child is ibex4.formattingobjects.tables.FOTableCaption)
			{
				return new TableCaptionSplittingSolution(child);
			}
			else
			{
				return null;
			}
		}

		public override bool getLayoutIsVertical()
		{
			return false;
		}
		public override ObjectWithAttributes first()
		{
			return null;
		}
		public override ObjectWithAttributes remove_first()
		{
			return null;
		}
	}
}
