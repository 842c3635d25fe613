/*
 * Shared size rule for side-by-side table-and-caption layouts. The block's own block-progression
 * dimension is its borders and padding plus the larger of the caption's and the table's stacks,
 * where each stack is allocation plus space before and after.
 */
using ibex4.renderer;
using System;

namespace ibex4.formattingobjects.tableandcaption
{
	internal abstract class FOTableAndCaption_Horizontal : FOTableAndCaption
	{
		public FOTableAndCaption_Horizontal(RenderingContext rc)
			: base(rc)
		{
		}

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();

			int caption_block_progression_dimension = 0;
			int table_block_progression_dimension = 0;

			if (m_caption != null)
			{
				caption_block_progression_dimension += m_caption.space_before;
				caption_block_progression_dimension += m_caption.space_after;
				caption_block_progression_dimension += m_caption.allocation_block_progression_dimension;
			}
			if (m_table != null)
			{
				table_block_progression_dimension += m_table.space_before;
				table_block_progression_dimension += m_table.space_after;
				table_block_progression_dimension += m_table.allocation_block_progression_dimension;
			}

			// Example: a caption stack of 5000 and a table stack of 12000 + 1000 + 1000 = 14000
			// add 14000 to the borders and padding; an absent child counts as 0.
			allocation_block_progression_dimension += Math.Max(caption_block_progression_dimension, table_block_progression_dimension);

			setBlockProgressionDimensionIfSpecified(false);
		}
		public override bool getHasMoreThanOneBlockHorizontally()
		{
			return true;
		}
	}
}
