/*
 * Block-level list-item body that hands its vertical layout and its splitting to SolutionHelper,
 * through an adaptor built around this object. It generates no areas of its own beyond those of
 * its children.
 */
using ibex4.collections;
using ibex4.layout;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
namespace ibex4.formattingobjects 
{ 
	internal class FOListItemBody : BlockWithBlockLevelChildren
	{
		public FOListItemBody(RenderingContext rc) : base(rc) {}

		/// <summary>
		/// Returns its own child list, so splitting this body depends on splitting those children.
		/// </summary>
		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() 
		{
			return m_children;
		}

		public override void getPartialSolutionsImpl(
			RenderingContext rc, AreaStack stack, 
			Solution sol, GetAreaContext context, int current_column_number)
		{
			// Each call builds a new adaptor and helper, so nothing held in them carries over from
			// the partial-solution pass to splitImpl.
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItemBody(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
		}

		public override BlockLevelNode splitImpl(
			RenderingContext rc, AreaStack stack, FORegion region, 
			Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
		{
			// Uses the same adaptor type as the partial-solution pass, so the split follows the
			// layout it computed.
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOListItemBody(this);
			SolutionHelper helper = new SolutionHelper();
			return helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);
		}

		public override string getDescriptionForErrorMessages()
		{
			return "list-item-body";
		}

		public override bool getGeneratesAnyAreasOtherThanChildren()
		{
			return false;
		}
	}
}
