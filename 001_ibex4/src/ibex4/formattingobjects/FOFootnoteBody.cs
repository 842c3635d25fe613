/*
 * Represents a footnote body as a block whose block-level children are stacked vertically and can
 * be broken across regions. Both candidate-break generation and the actual split are handed to a
 * new SolutionHelper. Each time, this node is wrapped in a SolutionHelperAdaptor_FOFootnoteBody so
 * the helper can walk its children. getPartialSolutionsImpl builds the candidates, and splitImpl
 * then receives one of them as its best choice. After layout, relative positioning is applied to
 * this block before its children are expanded and aligned.
 */
namespace ibex4.formattingobjects
{
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.regions;
    using ibex4.renderer;

    internal class FOFootnoteBody : BlockWithBlockLevelChildren, SupportsPartialSolutions
    {
        public bool doNotReformat = false;
        public ibex4.formattingobjects.FOFootnote containingFootnote;

        public FOFootnoteBody(RenderingContext rc) : base(rc)
        {
        }

        public override ObjectWithAttributes setParent(ObjectWithAttributes new_parent)
        {
            ObjectWithAttributes attributes = base.setParent(new_parent);
            return attributes;
        }

        public override string getDescriptionForErrorMessages()
        {
            return "footnote-body";
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            this.applyAnyRelativePositioning();
            this.performPostLayoutExpansionAndAlignmentOfChildren(rc);
        }

        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            // An empty body has no child that would need to split, so null is returned; otherwise
            // only the first child is reported.
            if (this.empty())
            {
                return null;
            }
            return this.m_children.first();
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, ibex4.collections.AreaStack stack, Solution sol, ibex4.utils.GetAreaContext context, int current_column_number)
        {
            SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOFootnoteBody(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adapter, current_column_number);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, ibex4.collections.AreaStack stack, ibex4.regions.FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor adapter = new SolutionHelperAdaptor_FOFootnoteBody(this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout(rc, stack, region, best, adapter, regionUnpositionedBlocks, current_column_number);
        }
    }
}
