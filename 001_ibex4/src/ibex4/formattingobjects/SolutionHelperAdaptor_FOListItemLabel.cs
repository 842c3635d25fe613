/*
 * Splitting adaptor for a list-item label, mirroring the body adaptor. A fresh label is built,
 * block-level children are appended to it, and ListItemLabelSplittingSolution covers the wrapped
 * label.
 */
namespace ibex4.formattingobjects{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.utils;
	using ibex4.regions;
	using ibex4.layout;
	using ibex4.collections;
	using ibex4.exceptions;

	class SolutionHelperAdaptor_FOListItemLabel : SolutionHelperAdaptor_BlockWithBlockLevelChildren{
		private FOListItemLabel _cell;
		
		public SolutionHelperAdaptor_FOListItemLabel(FOListItemLabel cell) : base(cell){
			_cell = cell;
		}
		
		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc){
			return new FOListItemLabel(rc);
		}
		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		 {
			// Any other pairing is ignored without error; accepted children go to the end of the
			// label.
			if(! (head is FOListItemLabel) || !(child is BlockLevelNode)  ){
				return;
			}
			FOListItemLabel headi = (FOListItemLabel)head;
			headi.push_back((BlockLevelNode)child);
		}
		
		public override Solution getClassSpecificSolution(){
			return new ibex4.layout.ListItemLabelSplittingSolution(_cell);
		}
	}

	class whatever{
		public whatever(){
		}
		public static int __seed = 1;
	}
}
