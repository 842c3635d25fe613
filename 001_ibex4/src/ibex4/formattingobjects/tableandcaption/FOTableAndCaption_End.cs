/*
 * Lays out a table with its caption at the end side, side by side. The table is positioned first
 * with the caption width set as its end encroachment. The caption is then given the rest of the
 * content width as its own encroachment and is shifted along by the table's allocated width.
 * Enumeration yields the table before the caption, and splitting uses SolutionHelper's horizontal
 * path with the End adaptor.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.formattingobjects.tableandcaption
{
	internal sealed class FOTableAndCaption_End : FOTableAndCaption_Horizontal, System.Collections.IEnumerable
	{
		public FOTableAndCaption_End(RenderingContext rc)
			: base(rc)
		{
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			// Table first, then caption, matching the order in which positionChildElementsImpl
			// lays them out along the line.
			ExtendedList<object> all = ExtendedList<object>.make2ObjectList(m_table, m_caption);
			return all.GetEnumerator();
		}
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow,Spacing spacing, int current_column_number_zerobased)
		{
			int my_inline_position = 0;
			int caption_ipd = getCaptionWidth(rc);
			if (m_table != null)
			{
				m_table.end_encroachment = caption_ipd;
				positionTableOrCaption(rc, m_table, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
				my_inline_position = m_table.allocation_ipd;

			}

			if (m_caption != null)
			{
				// Example: content_ipd 100000 and a caption width of 30000 give the table an end
				// encroachment of 30000 and the caption one of 70000. After that, the caption's
				// left edge moves by the table's allocation_ipd.
				m_caption.end_encroachment = content_ipd - caption_ipd;
				positionTableOrCaption(rc, m_caption, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
				m_caption.allocation_offset_left_edge += my_inline_position;
			}

			recalculateOwnBlockProgressionDimension(rc);

			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
		{
			SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOTableAndCaption_End(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, adapter, current_column_number);
		}
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region,Solution best, ExtendedList<object> regionUnpositionedBlocks,int current_column_number)
		{
			SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOTableAndCaption_End(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForHorizontalLayout(rc, stack, region, best, adapter, regionUnpositionedBlocks,current_column_number);
		}
	}
}
