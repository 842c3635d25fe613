/*
 * Maps child indices for the end-side layout to the order table then caption, and makes new End
 * blocks when SolutionHelper needs another fragment.
 */
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects.tableandcaption
{
	internal class SolutionHelperAdaptor_FOTableAndCaption_End : SolutionHelperAdaptor_FOTableAndCaption_horizontal
	{
		public SolutionHelperAdaptor_FOTableAndCaption_End(FOTableAndCaption_End block)
			: base(block)
		{
		}
		public override ObjectWithAttributes getChildElementAt(int index)
		{
			ibex4.formattingobjects.tables.FOTableCaption caption = _t_and_c.getCaption();
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();

			// Index 0 falls back to the caption when there is no table; any index other than 0 or
			// 1 gives null.
			if (index == 0)
			{
				if (table != null)
				{
					return table;
				}
				else
					return caption;
			}
			else if (index == 1)
			{
				return caption;
			}
			else
				return null;
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			return new FOTableAndCaption_End(rc);
		}
	}
}
