/*
 * Maps child indices for the start-side layout to the order caption then table, and makes new
 * Start blocks when SolutionHelper needs another fragment of this layout.
 */
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects.tableandcaption
{
	internal class SolutionHelperAdaptor_FOTableAndCaption_Start : SolutionHelperAdaptor_FOTableAndCaption_horizontal
	{
		public SolutionHelperAdaptor_FOTableAndCaption_Start(FOTableAndCaption_Start block)
			: base(block)
		{
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			return new FOTableAndCaption_Start(rc);
		}
		public override ObjectWithAttributes getChildElementAt(int index)
		{
			ibex4.formattingobjects.tables.FOTableCaption caption = _t_and_c.getCaption();
			ibex4.formattingobjects.tables.FOTable table = _t_and_c.getTable();

			// Index 0 falls back to the table when there is no caption; indices other than 0 and 1
			// give null.
			if (index == 0)
			{
				if (caption != null)
				{
					return caption;
				}
				else
					return table;
			}
			else if (index == 1)
			{
				return table;
			}
			else
				return null;
		}
	}
}
