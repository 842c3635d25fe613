using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Base of the inline-level nodes and of FOLine: a block-or-inline-level node whose content
	/// may not be known until the page it lands on is written (page numbers, citations, the
	/// ibex version). A line holding such a node is itself marked as having dynamic content,
	/// and the content is brought up to date through updateDynamicContent before it is used.
	/// </summary>
	internal abstract class FONodeWithDynamicContent : BlockOrInlineLevelNode
	{
		private bool _has_dynamic_content = false;

		public FONodeWithDynamicContent(RenderingContext rc) : base(rc)
		{
		}

		public bool getHasDynamicContent()
		{
			return _has_dynamic_content;
		}

		public virtual void setHasDynamicContent(bool value)
		{
			_has_dynamic_content = value;
		}

		/// <summary>
		/// Recalculate content that depends on where this node was placed (a page number,
		/// a citation). Nodes without dynamic content have nothing to update.
		/// </summary>
		public virtual void updateDynamicContent(RenderingContext rc)
		{
		}
	}
}
