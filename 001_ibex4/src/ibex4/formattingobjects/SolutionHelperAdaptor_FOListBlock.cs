using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Lets the solution helper split a FOListBlock across a break: its children are block-level nodes,
	/// and the part split off is a new FOListBlock holding the children that move on.
	/// </summary>
	internal class SolutionHelperAdaptor_FOListBlock : SolutionHelperAdaptor_BlockWithBlockLevelChildren
	{
		private FOListBlock _list_block;

		public SolutionHelperAdaptor_FOListBlock(FOListBlock _list_block) : base(_list_block)
		{
			this._list_block = _list_block;
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			return new FOListBlock(rc);
		}

		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			if (!(head is FOListBlock) || !(child is BlockLevelNode))
			{
				return;
			}
			((FOListBlock)head).push_back((BlockLevelNode)child);
		}

		public override Solution getClassSpecificSolution()
		{
			return new BlockWithBlockChildrenSplittingSolution(_list_block);
		}
	}
}
