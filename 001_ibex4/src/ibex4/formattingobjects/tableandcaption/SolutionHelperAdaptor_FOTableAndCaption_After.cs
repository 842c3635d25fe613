/*
 * Adaptor order for a caption after the table: the table is child 0 and the caption follows.
 * remove_first detaches children from the block by clearing their slots.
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

	class SolutionHelperAdaptor_FOTableAndCaption_After  : SolutionHelperAdaptor_FOTableAndCaption{
		
		public SolutionHelperAdaptor_FOTableAndCaption_After(FOTableAndCaption_After block) : base(block){
		}
		
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc){
			return new FOTableAndCaption_After(rc);
		}

		public override ObjectWithAttributes getChildElementAt(int index){
			
			FOTableCaption caption = _t_and_c.getCaption();
			FOTable table = _t_and_c.getTable();

			// With no table, index 0 falls back to the caption; indexes other than 0 and 1 give
			// null.
			if(index == 0){
				if(table != null){
					return table;
				}else{
					return caption;
				}
			}else if(index == 1) {
				return caption;
			}
			return null;
		}

		public override ObjectWithAttributes first(){
			FOTable table = _t_and_c.getTable();
			if(table != null){
				return table;
			}
			FOTableCaption caption = _t_and_c.getCaption();
			if(caption != null){
				return caption;
			}
			return null; 
		}
		/// <summary>
		/// Example: with both children present, successive calls return the table, then the
		/// caption, then null.
		/// </summary>
		public override ObjectWithAttributes remove_first(){
			FOTable table = _t_and_c.getTable();
			if(table != null){
				_t_and_c.setTable(null);
				return table;
			}
			FOTableCaption caption = _t_and_c.getCaption();
			if(caption != null){
				_t_and_c.setCaption(null);
				return caption;
			}
			return null; 
		}
	}
}
