/*
 * Adaptor order for a caption before the table: the caption is child 0 and the table follows.
 * remove_first empties the caption slot before the table slot.
 */
namespace ibex4.formattingobjects.tableandcaption{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.utils;
	using ibex4.regions;
	using ibex4.layout;
	using ibex4.collections;
	using ibex4.exceptions;
	using ibex4.formattingobjects.tables;

	class SolutionHelperAdaptor_FOTableAndCaption_Before  : SolutionHelperAdaptor_FOTableAndCaption{
		
		public SolutionHelperAdaptor_FOTableAndCaption_Before(FOTableAndCaption_Before block) : base(block){
		}
		
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc){
			return new FOTableAndCaption_Before(rc);			
		}

		public override ObjectWithAttributes first(){
			FOTableCaption caption = _t_and_c.getCaption();
			if(caption != null){
				return caption;
			}
			FOTable table = _t_and_c.getTable();
			if(table != null){
				return table;
			}
			return null; 
		}

		public override int getChildElementsSize(){
			return _t_and_c.size();
		}

		/// <summary>
		/// Each call clears the slot it returns, so repeated calls yield the caption, then the
		/// table, then null.
		/// </summary>
		public override ObjectWithAttributes remove_first(){
			FOTableCaption caption = _t_and_c.getCaption();
			if(caption != null){
				_t_and_c.setCaption(null);
				return caption;
			}
			FOTable table = _t_and_c.getTable();
			if(table != null){
				_t_and_c.setTable(null);
				return table;
			}
			return null; 
		}

		/// <summary>
		/// Index 0 gives the caption, or the table when there is no caption; index 1 gives the
		/// table; any other index gives null.
		/// </summary>
		public override ObjectWithAttributes getChildElementAt(int index){
			
			FOTableCaption caption = _t_and_c.getCaption();
			FOTable table = _t_and_c.getTable();

			if(index == 0){
				if(caption != null){
					return caption;
				}else{
					return table;
				}
			}else if(index == 1) {
				return table;
			}
			return null;
		}
	}
}
