/*
 * Lets the generic SolutionHelper split a list item. It maps the label and body children to their
 * own splitting solutions and exposes the children by index from the list item. It also builds a
 * fresh FOListItem and fills that item's label or body slot when children are moved onto it.
 */
namespace ibex4.formattingobjects{

	class SolutionHelperAdaptor_FOListItem : ibex4.layout.SolutionHelperAdaptor{
		private FOListItem _listitem;

		public SolutionHelperAdaptor_FOListItem(FOListItem block) : base(block){
			_listitem = block;
		}

		/// <summary>
		/// Any child other than a label or a body gets null.
		/// </summary>
		public override ibex4.layout.Solution getClassSpecificSolutionForChild(BlockLevelNode child){
			if(child is FOListItemLabel){
				return new ibex4.layout.ListItemLabelSplittingSolution(child);
			}else if(child is FOListItemBody){
				return new ibex4.layout.ListItemBodySplittingSolution(child);
				
			}
			return null;
		}

		public override void preprocess(){
		}
		public override bool empty(){
			return _listitem.empty();
		}
		/// <summary>
		/// first and remove_first always return null, so children are reached only through the
		/// indexed accessors.
		/// </summary>
		public override ibex4.logical.ObjectWithAttributes remove_first(){
			return null;
		}
		public override ibex4.logical.ObjectWithAttributes first(){
			return null;
		}
		public override int getChildElementsSize(){
			return _listitem.getChildElements().size();
		}
		public override ibex4.logical.ObjectWithAttributes getChildElementAt(int index){
			return (ibex4.logical.ObjectWithAttributes)_listitem.getChildElements().getAt(index);
		}
		
		public override bool getAllElementsCanBeSplit(ibex4.renderer.RenderingContext rc, ibex4.utils.GetAreaContext context){
			return _listitem.getAllElementsCanBeSplit(rc, context);
		}
		public override BlockLevelNode createObjectOfSameClass(ibex4.renderer.RenderingContext rc){
			return new FOListItem(rc);
		}
		public override void addChildElementToHeadElement(BlockLevelNode head, ibex4.logical.ObjectWithAttributes child)
		 {
			// Any pair other than a list-item head with a label or body child is ignored. A later
			// label or body replaces the one already set.
			if(! (head is FOListItem) || (!(child is FOListItemLabel)  && !(child is FOListItemBody) ) ){
				return;
			}			
			FOListItem headi = (FOListItem)head;

			if(child is FOListItemLabel ){				
				headi.setLabel((FOListItemLabel)child);
			}else if(child is FOListItemBody ){				
				headi.setBody((FOListItemBody)child);
			}
		}
		public override ibex4.layout.Solution getClassSpecificSolution(){
			return new ibex4.layout.ListItemSplittingSolution((FOListItem)getBlock());
		}
	}
}
