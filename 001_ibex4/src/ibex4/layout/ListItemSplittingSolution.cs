namespace ibex4.layout{
	using ibex4.interfaces;
	using ibex4.logical;
	using ibex4.exceptions;
	using ibex4.utils;
	using ibex4.properties;

	class ListItemSplittingSolution : HorizontalChildrenSolution {
						
		public ListItemSplittingSolution(ObjectWithAttributes splitee ) : base(splitee){
		}

		/// <summary>
		/// Any other child is appended in arrival order, including a label arriving when the count
		/// is not one.
		/// </summary>
		public override void addChild(Solution child){
			if( (child is ListItemLabelSplittingSolution) && (getSubSolutionCount() == 1) ){
				//we have already added the body solution, so we add the label to the front
				getSubSolutions().Insert(0, child);
			}else{
				base.addChild(child);
			}
		}		
	}
}
