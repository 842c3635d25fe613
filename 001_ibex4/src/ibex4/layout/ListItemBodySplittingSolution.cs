/*
 * Splitting solution for a list-item body. It adds nothing to its base, but its type tells it
 * apart from the label's solution.
 */
namespace ibex4.layout{
	using ibex4.interfaces;
	using ibex4.logical;
	using ibex4.exceptions;
	using ibex4.utils;
	using ibex4.regions;
	using ibex4.renderer;
	using ibex4.collections;
	using ibex4.properties;

	class ListItemBodySplittingSolution : BlockWithBlockChildrenSplittingSolution{

		public ListItemBodySplittingSolution(ObjectWithAttributes splitee ) : base(splitee){
		}
	}
}
