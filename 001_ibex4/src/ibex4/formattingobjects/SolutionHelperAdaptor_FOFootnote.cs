using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Lets the solution helper split a FOFootnote across a break: its children are block-level nodes,
	/// and the part split off is a new FOFootnote holding the children that move on.
	/// </summary>
	internal class SolutionHelperAdaptor_FOFootnote : SolutionHelperAdaptor_BlockWithBlockLevelChildren
	{
		private FOFootnote _footnote;

		public SolutionHelperAdaptor_FOFootnote(FOFootnote _footnote) : base(_footnote)
		{
			this._footnote = _footnote;
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			// the part split off is the same footnote: it keeps its number and anchor
			FOFootnote result = new FOFootnote(rc, null);
			result.setFootnoteNumber(_footnote.getFootnoteNumber());
			result.setAnchorExists(_footnote.getAnchorExists());
			return result;
		}

		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			if (!(head is FOFootnote) || !(child is BlockLevelNode))
			{
				return;
			}
			((FOFootnote)head).push_back((BlockLevelNode)child);
		}

		public override Solution getClassSpecificSolution()
		{
			return new BlockWithBlockChildrenSplittingSolution(_footnote);
		}
	}
}
