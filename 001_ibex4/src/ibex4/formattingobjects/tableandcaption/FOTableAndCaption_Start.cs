/*
 * Lays out a table with its caption at the start side, side by side. The caption is positioned
 * first, and its allocated width is then used both as the table's end encroachment and as the
 * shift applied to the table's left edge, so the table sits after the caption along the line.
 * Enumeration yields caption then table, splitting uses SolutionHelper's horizontal path with the
 * Start adaptor, and auto column data come only from the table.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.formattingobjects.tableandcaption
{
	internal sealed class FOTableAndCaption_Start : FOTableAndCaption_Horizontal, System.Collections.IEnumerable
	{
		public FOTableAndCaption_Start(RenderingContext rc)
			: base(rc)
		{
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			ExtendedList<object> all = ExtendedList<object>.make2ObjectList(m_caption, m_table);
			return all.GetEnumerator();
		}
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow,Spacing spacing, int current_column_number_zerobased)
		{
			getCaptionWidth(rc);
			// The caption has to be placed first because the table's encroachment and offset below
			// read the caption's allocation_ipd; with no caption, neither is changed here.
			if (m_caption != null)
			{
				positionTableOrCaption(rc, m_caption, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
			}
			if (m_table != null)
			{
				if (m_caption != null)
				{
					m_table.end_encroachment = m_caption.allocation_ipd;
				}
				positionTableOrCaption(rc, m_table, stack, bpd_limit, discardOverflow, spacing, 0, current_column_number_zerobased);
				if (m_caption != null)
				{
					m_table.allocation_offset_left_edge += m_caption.allocation_ipd;
				}
			}

			recalculateOwnBlockProgressionDimension(rc);

			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
		{
			SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOTableAndCaption_Start(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, adapter, current_column_number);
		}
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region,Solution best, ExtendedList<object> regionUnpositionedBlocks,int current_column_number)
		{

			SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOTableAndCaption_Start(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForHorizontalLayout(rc, stack, region, best, adapter, regionUnpositionedBlocks,current_column_number);
		}

		public override ibex4.utils.columnwidthcalcs.AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			// With no table there are no auto data, and null is returned.
			if (m_table != null)
				return m_table.getCalculateAutoData(rc, depth);
			else
				return null;
		}
	}
}
