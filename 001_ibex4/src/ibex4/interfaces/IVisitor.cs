using ibex4.logical;

namespace ibex4.interfaces
{
	/// <summary>
	/// There are two sorts of visitor,
	/// 
	/// 1: Text Splitting, at the paragraph level.
	/// 2: Traversing the graph to find breakpoints.
	/// </summary>
	internal interface IVisitor
	{
		void visit(ObjectWithAttributes target);
		void push(ObjectWithAttributes node);
		/// <summary>
		/// Move up to the next node.
		/// </summary>
		void pop();

		bool getFinished(); /* i.e. has seen its stopping point, so traversal can be aborted */
		bool getVisitFormattedElements();
		bool getVisitInlineContent();
		bool getIsaBreakFindingVisitor();
	}
}
