/*
 * A table caption laid out as a block with block-level children. Splitting and partial solutions
 * both build a SolutionHelperAdaptor_FOTableCaption for it and hand over to SolutionHelper's
 * vertical-layout routines. The height property is honoured for captions.
 */
namespace ibex4.formattingobjects.tables{
	using System;
	using ibex4.renderer;
	using ibex4.properties;
	using ibex4.fonts;
	using ibex4.layout;
	using ibex4.collections;
	using ibex4.regions;
	using ibex4.utils;
	using ibex4.interfaces;

	class FOTableCaption : BlockWithBlockLevelChildren, SupportsPartialSolutions, AReferenceArea{

		public FOTableCaption(RenderingContext rc) : base(rc){
		}

		/// <summary>
		/// Zeroes the inherited expansion-to-row-size value.
		/// </summary>
		public void clearExpansionToRowSize(){
			_expansion_to_row_size = 0;
		}
		
		/// <summary>
		/// Name used in error messages about this element.
		/// </summary>
		public override String getDescriptionForErrorMessages(){
			return "table-caption";
		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
		{
			//all of this metadata gets created here rather than passed in
			//because it needs stuff that BlockLevelNode class doesnt have concept of

			SolutionHelperAdaptor helperadaptor = new SolutionHelperAdaptor_FOTableCaption(this);

			SolutionHelper sh = new SolutionHelper();
			return sh.splitForVerticalLayout(rc, stack, region, best, helperadaptor, regionUnpositionedBlocks, current_column_number);
		}

		public  override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number){

			// A fresh adaptor is built on each call, as in splitImpl.
			SolutionHelperAdaptor helperadaptor = new SolutionHelperAdaptor_FOTableCaption(this);

			SolutionHelper sh = new SolutionHelper();			
			sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, helperadaptor, current_column_number);
		}
		public override bool getHeightPropertyAppliesToThisElement(){
			return true;
		}
	}
}
