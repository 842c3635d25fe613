/*
 * Lays out a table-and-caption pair with the caption after the table in the block direction. The
 * table is positioned first at offset zero. The caption goes at an offset equal to the table's
 * allocated block-progression dimension plus its space before and after, and the block's own size
 * is then recomputed. Partial solutions and splitting go through SolutionHelper's vertical-layout
 * path with the After adaptor.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.tableandcaption
{
	internal sealed class FOTableAndCaption_After : FOTableAndCaption_Vertical
	{
		public FOTableAndCaption_After(RenderingContext rc)
			: base(rc)
		{
		}

		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow,Spacing spacing, int current_column_number_zerobased)

		{
			int my_inline_position = 0;
			if (m_table != null)
			{
				positionTableOrCaption(rc, m_table, stack, bpd_limit, discardOverflow, spacing, my_inline_position, current_column_number_zerobased);
				// Example: a table with allocation 20000, space before 1000 and space after 2000
				// gives the caption a position of 23000.
				my_inline_position += m_table.allocation_block_progression_dimension + m_table.space_before + m_table.space_after;
			}

			if (m_caption != null)
			{
				positionTableOrCaption(rc, m_caption, stack, bpd_limit, discardOverflow, spacing, my_inline_position,current_column_number_zerobased);
			}

			// Recomputed only after both children are placed, so it sees their final sizes.
			recalculateOwnBlockProgressionDimension(rc);

			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, ibex4.utils.GetAreaContext context, int current_column_number)
		{
			SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOTableAndCaption_After(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adapter, current_column_number);
		}
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, ibex4.regions.FORegion region,Solution best, ExtendedList<object> regionUnpositionedBlocks,int current_column_number)
		{

			SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOTableAndCaption_After(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForVerticalLayout(rc, stack, region, best, adapter, regionUnpositionedBlocks,current_column_number);
		}
	}
}
