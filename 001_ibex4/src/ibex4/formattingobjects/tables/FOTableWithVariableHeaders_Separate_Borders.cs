/*
 * Sealed table variant with variable headers and separate borders. Header and footer are
 * positioned as is, with no border collapse. Partial solutions and splits come from a shared
 * SolutionHelper through SolutionHelperAdaptor_FOTable_Variable_Separate.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects.tables;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.xml;

namespace ibex4.formattingobjects.tables {
    internal sealed class FOTableWithVariableHeaders_Separate_Borders : FOTableWithVariableHeaders {
        public FOTableWithVariableHeaders_Separate_Borders(RenderingContext rc) : base(rc) { }
        public override void PositionFooter(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
            position(rc,stack,getFooter(),current_column_number_zerobased);
        }
        public override void PositionHeader(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
            position(rc,stack,getHeader(),current_column_number_zerobased);
        }
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
            // The adaptor wraps this table and is built fresh on each call.
            SolutionHelperAdaptor an_adaptor = new SolutionHelperAdaptor_FOTable_Variable_Separate(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc,stack,sol,context,an_adaptor,current_column_number);
        }
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region
            , Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number) {
            // No split when every body is without rows; null is returned instead.
            if (this.getRowCountInAllBodies()==0) return null;
            SolutionHelper helper = new SolutionHelper();
            SolutionHelperAdaptor an_adaptor = new SolutionHelperAdaptor_FOTable_Variable_Separate(this);
            BlockLevelNode child_returned = helper.splitForVerticalLayout(rc,stack,region,best,an_adaptor,regionUnpositionedBlocks,current_column_number);
            return child_returned;
        }

        /// <summary>
        /// Returns a new instance of this class, so copies made through it keep separate borders.
        /// </summary>
        public override FOTable createObjectOfSameClass(RenderingContext rc) {
            return new FOTableWithVariableHeaders_Separate_Borders(rc);
        }
    }
}
