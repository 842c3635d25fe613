/*
 * Shared size rule for stacked table-and-caption layouts. The block's own block-progression
 * dimension is its borders and padding plus the caption's and the table's allocations and spaces
 * before and after, all summed; an absent child adds nothing.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects.tableandcaption
{
	internal abstract class FOTableAndCaption_Vertical : FOTableAndCaption
	{
		public FOTableAndCaption_Vertical(RenderingContext rc)
			: base(rc)
		{
		}

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();

			if (m_caption != null)
			{
				allocation_block_progression_dimension += m_caption.space_before;
				allocation_block_progression_dimension += m_caption.space_after;
				allocation_block_progression_dimension += m_caption.allocation_block_progression_dimension;
			}
			if (m_table != null)
			{
				allocation_block_progression_dimension += m_table.space_before;
				allocation_block_progression_dimension += m_table.space_after;
				allocation_block_progression_dimension += m_table.allocation_block_progression_dimension;
			}


			setBlockProgressionDimensionIfSpecified(false);
		}

		/// <summary>
		/// False, since caption and table are stacked rather than placed side by side.
		/// </summary>
		public override bool getHasMoreThanOneBlockHorizontally()
		{
			return false;
		}
	}
}
