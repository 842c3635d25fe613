/*
 * Adapts an FOBlock to the splitting helper. It exposes the block's formatted lines and nested
 * blocks as its children, removes them from the front as they are placed, and answers the widow
 * and orphan questions. It builds the head clone that receives the placed children and supplies a
 * BlockSplittingSolution. Footnotes move to the head when the block is split.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;
using ibex4.layout;
using ibex4.utils;

namespace ibex4.formattingobjects
{
internal class SolutionHelperAdaptor_FOBlock : SolutionHelperAdaptor
{
	private RenderingContext m_rc;
	private FOBlock m_block;

	public SolutionHelperAdaptor_FOBlock(RenderingContext rc, FOBlock block) : base(block)
	{
		m_block = block;
		m_rc = rc;
	}

	public override void populateWidowOrphanValues(GetAreaContext childContext)
	{
		
		// Only the orphans count is passed to the child context here.
		childContext.orphans = m_block.getOrphans();
	}
	
	public override bool getWidowsOrphansPreventSplit(bool clipping)
	{
		int W = m_block.getWidows();
		int O = m_block.getOrphans();
		if (clipping){
			// When clipping, widows and orphans are both treated as 0.
			W = O = 0;
		}
		// Even when widows or orphans forbid the split, a child that carries a page or column
		// break makes this return false, so the split may still go ahead.
		if (m_block.getWidowsAndOrphansPreventSplit(W, O)){

			bool pendBP = false;
			bool pendColumnBP = false;
			
			BreakType breaktype = PositionAndSplitHelper.containsChildrenWithPageOrColumnBreaks(m_rc, m_block, pendBP, pendColumnBP);

			if (breaktype != BreakType.None){
				return false;
			}
		
			return true;
		}
		return false;	
	}
	
	public override bool empty()
	{
		return m_block.empty();
	}

	public override ObjectWithAttributes first()
	{		
		if (m_block.empty()) {
			return null;
		}
		return m_block.firstLineOrBlock();
	}

    public override ObjectWithAttributes getChildElementAt(int index)
	{
		return m_block.getFormattedElementAt(index);
	}
	
	public override int getChildElementsSize()
	{
		return m_block.getFormattedLinesAndBlocksCount();
	}

	public override ObjectWithAttributes remove_first()
	{
		if (m_block == null || m_block.empty()) {
			return null;
		}
		// Removing the first line or block also removes its elements from the formatting tree, and
		// an empty or null block returns null.
		return m_block.removeFirstLineOrBlockAndRemoveElementsFromFOTree();
	}

	public override bool getTypeCannotBeSplit(ObjectWithAttributes obj)
	{
        // Lines and floats are indivisible units when a block is split.
        if (obj is FOFloatBase || obj is FOLine)
        {
			return true;
		} 
		return false;
	}
	
	/// <summary>
	/// The head is a fresh block of the same concrete class, so a BlockLevelAspect stays a
	/// reference area.
	/// </summary>
	public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
	{
		FOBlock head = ((FOBlock)m_block).createObjectOfSameClass(rc);
		return head;
	}
	
	public override void moveFootnotes(BlockLevelNode head)
	{
		m_block.fixFootnotesOnSplit((FOBlock)head);
	}
	
	public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
	{
		// Only an FOBlock head accepts children, and only lines or block-level nodes are appended;
		// anything else is dropped silently.
		if (!(head is FOBlock)){			
			return;
		}
        if (!(child is FOLine) && !(child is BlockLevelNode))
        {
			return;
		}
		
		FOBlock block = (FOBlock)head;
        if (child is FOLine)
        {
            block.push_back_formatted_element((FOLine)child);
		}
        else if (child is BlockLevelNode)
        {
            block.push_back_formatted_element((BlockLevelNode)child);
        }
	}

	public override Solution getClassSpecificSolution()
    {
		return new BlockSplittingSolution(m_block);
	}

	public override bool getRemainingLinesAreNotEnoughForWidows(int accepted)
	{
		// accepted is the number of lines already taken, and the block reports whether the lines
		// left are too few to satisfy its widows setting.
		bool @out = m_block.getRemainingLinesAreNotEnoughForWidows(accepted);

		return @out;
	}
}

}
