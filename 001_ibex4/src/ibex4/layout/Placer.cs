/*
 * Base class for layout placers: its hooks have empty or null defaults, placeAbsolutely forwards
 * to placeNormally with no previous area, and two helpers read the stack's block-level node and
 * space out a block's last line.
 */
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.utils;
using ibex4.constants;
using ibex4.formattingobjects.inline;
namespace ibex4.layout
{
    internal abstract class Placer
    {
		
		public virtual void checkAbsolutePosBeforeChildLayout(RenderingContext rc, AreaStack stack, ibex4.formattingobjects.FormattingObject area)
		{
		}
		public virtual void checkAbsolutePosAfterChildLayout(RenderingContext rc, AreaStack stack, ibex4.formattingobjects.FormattingObject area)
		{
		}
		public virtual bool continueOnOverflow()
		{
			return false;
		}
		/// <summary>
		/// Returns the part of a node still to be placed, or null; the base version places nothing.
		/// </summary>
		public virtual InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack, Spacing spacing, ibex4.formattingobjects.BlockOrInlineLevelNode prevAreaForSpacing, ibex4.formattingobjects.BlockOrInlineLevelNode node, int current_column_number_zerobased)
		{
			return null;
		}
		public ibex4.formattingobjects.FormattingObject placeAbsolutely(RenderingContext rc, AreaStack stack, Spacing spacing, ibex4.formattingobjects.BlockOrInlineLevelNode node, int current_column_number_zerobased)
		{
			return placeNormally(rc, stack, spacing, null, node, current_column_number_zerobased);
		}
		public virtual void positionChildren(RenderingContext rc, AreaStack pc, Spacing spacing, ibex4.formattingobjects.BlockOrInlineLevelNode node, int current_column_number_zerobased)
		{
		}
		protected ibex4.formattingobjects.BlockLevelNode getContainingBlockLevelNode(AreaStack stack)
		{
			return stack.getBlockLevelNode();
		}
		/// <summary>
		/// Spaces out the block with its third argument true, and only when the block is not empty.
		/// </summary>
		protected void spaceTheLastLine(RenderingContext rc, AreaStack stack, ibex4.formattingobjects.FOBlock block)
		{
			if (!(block.empty()))
			{
				block.spaceoutAndCheckOverflow(rc, stack, true);
			}
		}
    }
}
