/*
 * Adapts a block container to the splitting helper. It inherits access to the child list and adds
 * an FOBlockContainer head that receives the placed block-level children, along with a
 * container-specific splitting solution.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;
using ibex4.layout;

namespace ibex4.formattingobjects
{
internal class SolutionHelperAdaptor_FOBlockContainer : SolutionHelperAdaptor_BlockWithBlockLevelChildren
{
	private FOBlockContainer _bc;
	
	public SolutionHelperAdaptor_FOBlockContainer(FOBlockContainer cell) : base(cell)
	{
		_bc = cell;
	}
	
	public override void preprocess()
	{
		// The returned orientation is discarded; only the call itself happens before splitting.
		_bc.getReferenceOrientation();
	}
	
	public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
	{
		BlockLevelNode result = new FOBlockContainer(rc);
		return result;
	}
	
	public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
	{
		// Children that are not block-level nodes, or a head that is not a container, are ignored.
		if (!(head is FOBlockContainer) || !(child is BlockLevelNode)){
			return;
		}
		
		FOBlockContainer block = (FOBlockContainer)head;
		block.push_back((BlockLevelNode) child);
	}

	public override Solution getClassSpecificSolution()
	{
        return new BlockContainerSplittingSolution(_bc);
	}
}
}
