/*
 * Shared splitting adaptor for a table-and-caption block. It reports size and emptiness from the
 * block, moves a caption or table into a head block's matching slot, marks captions as
 * unsplittable, and supplies TableAndCaptionSplittingSolution. Subclasses decide whether the
 * caption comes before or after the table.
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


	abstract class SolutionHelperAdaptor_FOTableAndCaption  : SolutionHelperAdaptor{
		protected FOTableAndCaption _t_and_c;
		/// <summary>
		/// Captured once in the constructor; later setTable calls on the block do not update this
		/// field.
		/// </summary>
		protected FOTable _inner_table;
		
		public SolutionHelperAdaptor_FOTableAndCaption(FOTableAndCaption block) : base(block){
			_t_and_c = block;
			if( _t_and_c != null){
				_inner_table = _t_and_c.getTable();
			}
		}
						
		public override bool empty(){
			return _t_and_c.empty();
		}
		public override ObjectWithAttributes first(){
			if(_inner_table == null){
				return null;
			}
			return _inner_table.first();
		}
		public override ObjectWithAttributes remove_first(){
			if(_inner_table == null){
				return null;
			}
			return _inner_table.first();
		}
		
		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		 {
			// Any other head or child type is ignored. A caption or table replaces whatever
			// already fills that slot.
			if(! (head is FOTableAndCaption) || (!(child is FOTableCaption)  &&  !(child is FOTable)  ) ){
				return;
			}
			
			FOTableAndCaption headi = (FOTableAndCaption)head;

			if(child is FOTableCaption ){				
				headi.setCaption((FOTableCaption)child);
			}else if(child is FOTable ){				
				headi.setTable((FOTable)child);
			}
		}
		
		public override Solution getClassSpecificSolution(){
			return new TableAndCaptionSplittingSolution(_t_and_c);
		}
		
		public override bool getTypeCannotBeSplit(ObjectWithAttributes obj){
			if(obj is FOTableCaption){
				return true;
			}
			
			return base.getTypeCannotBeSplit(obj);
		}

		public override int getChildElementsSize(){
			return _t_and_c.size();
		}
	}
}
