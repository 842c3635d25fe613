/*
 * Splitting adaptor for a list-item body: it builds a fresh body, appends block-level children to
 * it, and uses ListItemBodySplittingSolution for the wrapped body.
 */
namespace ibex4.formattingobjects{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.utils;
	using ibex4.regions;
	using ibex4.layout;
	using ibex4.collections;
	using ibex4.exceptions;

	class SolutionHelperAdaptor_FOListItemBody : SolutionHelperAdaptor_BlockWithBlockLevelChildren{
		private FOListItemBody _body;
		
		public SolutionHelperAdaptor_FOListItemBody(FOListItemBody cell) : base(cell){
			_body = cell;
		}
		
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc){
			return new FOListItemBody(rc);
		}
		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		 {
			// A head that is not a body, or a child that is not block-level, is silently ignored.
			// Accepted children are appended in the order they arrive.
			if(! (head is FOListItemBody) || !(child is BlockLevelNode)  ){
				return;
			}
			FOListItemBody headi = (FOListItemBody)head;
			headi.push_back((BlockLevelNode)child);
		}
		
		public override Solution getClassSpecificSolution(){
			return new ibex4.layout.ListItemBodySplittingSolution(_body);
		}
	}
}
