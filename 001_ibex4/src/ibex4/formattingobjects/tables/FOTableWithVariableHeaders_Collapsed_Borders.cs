/*
 * Table variant with variable headers and collapsed borders. It hands vertical layout and
 * splitting to a shared SolutionHelper through SolutionHelperAdaptor_FOTable_Variable_Collapsed.
 * Only the footer has its borders collapsed against the table before being positioned; the header
 * is positioned as is.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.xml;

namespace ibex4.formattingobjects.tables {
    internal class FOTableWithVariableHeaders_Collapsed_Borders : FOTableWithVariableHeaders {
        public FOTableWithVariableHeaders_Collapsed_Borders(RenderingContext rc) : base(rc) { }
        public override void PositionFooter(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
            FOTableFooter f = getFooter();
            if (f!=null) collapseFooterBorders(this,f);
            position(rc,stack,f,current_column_number_zerobased);
        }
        public override void PositionHeader(RenderingContext rc, AreaStack stack, int current_column_number_zerobased) {
            position(rc,stack,getHeader(),current_column_number_zerobased);
        }
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
            // A new adaptor wrapping this table is made on each call.
            SolutionHelperAdaptor an_adaptor = new SolutionHelperAdaptor_FOTable_Variable_Collapsed(this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout(rc,stack,sol,context,an_adaptor,current_column_number);
        }
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region
            , Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number) {
            // A table with no rows in any body is not split, and null is returned.
            if (this.getRowCountInAllBodies()==0) return null;
            SolutionHelper helper = new SolutionHelper();
            SolutionHelperAdaptor an_adaptor = new SolutionHelperAdaptor_FOTable_Variable_Collapsed(this);
            return helper.splitForVerticalLayout(rc,stack,region,best,an_adaptor,regionUnpositionedBlocks,current_column_number);
        }
        public override FOTableFooter getFooterForBorderCollapse() {
            FOTableFooter footer = getFooter();
            // A missing or empty footer counts as none for border collapse.
            if (footer!=null && !footer.empty()) {
                return footer;
            } else return null;
        }

        /// <summary>
        /// Returns a new instance of this class, so a copy made through it keeps the
        /// collapsed-border behaviour.
        /// </summary>
        public override FOTable createObjectOfSameClass(RenderingContext rc) {
            return new FOTableWithVariableHeaders_Collapsed_Borders(rc);
        }
    }
}
