using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Lets the solution helper split a FOFootnoteBody across a break: its children are block-level nodes,
	/// and the part split off is a new FOFootnoteBody holding the children that move on.
	/// </summary>
	internal class SolutionHelperAdaptor_FOFootnoteBody : SolutionHelperAdaptor_BlockWithBlockLevelChildren
	{
		private FOFootnoteBody _body;

		public SolutionHelperAdaptor_FOFootnoteBody(FOFootnoteBody _body) : base(_body)
		{
			this._body = _body;
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			return new FOFootnoteBody(rc);
		}

		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			if (!(head is FOFootnoteBody) || !(child is BlockLevelNode))
			{
				return;
			}
			((FOFootnoteBody)head).push_back((BlockLevelNode)child);
		}

		public override Solution getClassSpecificSolution()
		{
			return new BlockWithBlockChildrenSplittingSolution(_body);
		}
	}
}
