/*
 * Table with one header and one footer that apply to every row, whichever row is asked about.
 * Positioning first assigns cells to columns in every body so that column widths can be
 * calculated. It then places the header if it applies to this fragment, stacks the bodies one
 * after another at a running block-progression offset, and places the footer last.
 */
using ibex4.collections;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects.tables
{
	internal abstract class FOTableWithFixedHeaders : FOTable
	{
		protected FOTableFooter m_footer;
		protected FOTableHeader m_header;

		public FOTableWithFixedHeaders(RenderingContext rc)
			: base(rc)
		{
		}


		protected override FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return getHeader();
		}
		protected override FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return getFooter();
		}
		/// <summary>
		/// Returns this so the call can be chained; setFooter does not.
		/// </summary>
		public FOTableWithFixedHeaders setHeader(FOTableHeader header)
		{
			m_header = header; return this;
		}
		public void setFooter(FOTableFooter footer)
		{
			m_footer = footer;
		}
		public override FOTableHeader getHeaderForBorderCollapse()
		{
			return m_header;
		}
		public override FOTableFooter getFooterForBorderCollapse()
		{
			return m_footer;
		}
		public override FOTableHeader getHeader()
		{
			return m_header;
		}

		public override FOTableFooter getFooter()
		{
			return m_footer;
		}
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow,Spacing spacing, int current_column_number_zerobased)
		{
			// An empty table positions nothing and reports failure.
			if (empty())
			{
				return false;
			}
			foreach (FOTableBody body in m_bodies)
			{
				foreach (FOTableRow row in body)
				{
					row.assignCellsToColumns(this);
				}
			}

			calculateColumnWidthsIfRequired(rc);

			// Reset before the header so each positioning starts from zero; each body below is
			// placed at this offset and then adds its allocation to it.
			cumulative_block_progression_dimension = 0;
			if (getDoesHeaderApplyToThisFragment())
			{
				//positioning is needed when the header or footer are different between fragments.
				PositionHeader(rc, stack, current_column_number_zerobased);
				WarnOnHeaderTooBig();
			}
			bool res = true;
			foreach (FOTableBody body_to_position in m_bodies)
			{
				body_to_position.calcTraits();
				LayoutManager.PositionChildBlock(rc, stack, body_to_position, cumulative_block_progression_dimension, current_column_number_zerobased);
				Spacing child_spacing = spacing.spawnChild(body_to_position);
				int bpd = body_to_position.getBlockProgressionDimensionLimit();
				bool dof = body_to_position.getDiscardOverflow(rc);
				// Because of the short-circuit &&, once one body fails, later bodies are still
				// placed at their offset, but their child blocks are not positioned.
				res = res && body_to_position.positionChildBlocks(rc, stack, bpd, dof, child_spacing,current_column_number_zerobased);
				spacing.absorbSpaceAfterFromLastChild(rc, child_spacing,body_to_position);
				cumulative_block_progression_dimension += body_to_position.allocation_block_progression_dimension;
			}

			if (getDoesFooterApplyToThisFragment())
			{
				//positioning is needed when the header or footer are different between fragments.
				PositionFooter(rc, stack, current_column_number_zerobased);
				WarnOnFooterTooBig();
			}

			// The size is computed here from the positioned rows only on success, and again after
			// the row widths are reset below whatever res is.
			if (res)
			{
				recalculateOwnBlockProgressionDimension(rc);
			}
			resetRowWidths(rc, stack); //we have to reset the row widths after we've finishing positioning everything
			//because we dont want the solutions to be poisioned by the automatic column sizes. 
			recalculateOwnBlockProgressionDimension(rc);
			return res;
		}
	}
}
