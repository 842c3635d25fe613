/*
 * A span area running across all columns, whose normal-flow reference areas are stacked one above
 * another. Partial solutions and splits go through SolutionHelper, with a
 * SolutionHelperAdaptor_SRA_All wrapping this area, and its columns are never reported as
 * unbalanced.
 */
namespace ibex4.regions
{
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.renderer;

    internal class SpanReferenceArea_All : SpanReferenceArea, SupportsPartialSolutions
    {
        public SpanReferenceArea_All(RenderingContext rc) : base(rc, ibex4.constants.eSpanType.all)
        {
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, ibex4.collections.AreaStack stack, Solution sol, ibex4.utils.GetAreaContext context, int current_column_number)
        {
            SolutionHelper solutionHelper = new SolutionHelper();
            SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_SRA_All(this);
            solutionHelper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adapter, current_column_number);
        }

        public override ibex4.formattingobjects.BlockLevelNode splitImpl(RenderingContext rc, ibex4.collections.AreaStack stack, ibex4.regions.FORegion region, Solution best, ibex4.formattingobjects.ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_SRA_All(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adapter, regionUnpositionedBlocks, current_column_number);
        }

        public override bool getColumnsAreUnbalanced()
        {
            return false;
        }

        /// <summary>
        /// Height is the sum of each child's allocation plus its space-before and space-after, e.g.
        /// a 100 child with 10 and 5 around it plus a 200 child with none give 315. Content height
        /// equals that total; with no children the allocation is 0 and content height is left as it
        /// was.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            int num = 0;
            this.allocation_block_progression_dimension = num;
            if ((this.m_children != null) && !this.m_children.empty())
            {
                foreach (NormalFlowReferenceArea area in this.m_children)
                {
                    this.allocation_block_progression_dimension += (area.allocation_block_progression_dimension + area.space_before) + area.space_after;
                }
                this.content_block_progression_dimension = this.allocation_block_progression_dimension - num;
            }
        }
    }
}
