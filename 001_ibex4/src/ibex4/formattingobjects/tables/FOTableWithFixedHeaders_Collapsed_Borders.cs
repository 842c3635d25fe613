/*
 * A table with fixed headers that uses the collapsed border model. Before positioning, it resolves
 * the collapsed borders of its header and footer against the table. For layout and splitting, it
 * passes a fixed-header collapsed adaptor to a SolutionHelper running vertical layout. Clones made
 * through createObjectOfSameClass keep this subclass.
 */
namespace ibex4.formattingobjects.tables
{
    using ibex4.collections;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.regions;
    using ibex4.utils;
    using ibex4.utils.borderresolvers;

    internal class FOTableWithFixedHeaders_Collapsed_Borders: FOTableWithFixedHeaders
    {
        public FOTableWithFixedHeaders_Collapsed_Borders(RenderingContext rc)
            : base(rc)
        {
        }

        override public void PositionHeader(
            RenderingContext rc,
            AreaStack stack, 
            int current_column_number_zerobased)
        {
            if (m_header != null)
            {
                // Collapsing runs before positioning, so the resolved border widths are already in
                // place when the header's position is computed.
                collapseHeaderBorders(this, m_header);
            }
            // position is called even when m_header is null; only the collapse step is guarded.
            this.position(rc, stack, m_header, current_column_number_zerobased);
        }
        override public void PositionFooter(
            RenderingContext rc,
            AreaStack stack, 
            int current_column_number_zerobased)
        {
            if (m_footer != null)
            {
                collapseFooterBorders(this, m_footer);
            }
            this.position(rc, stack, m_footer, current_column_number_zerobased);
        }

        override public void getPartialSolutionsImpl(
            RenderingContext rc, 
            AreaStack stack, 
            Solution sol, 
            GetAreaContext context, 
            int current_column_number)
        {
            // The collapsed adaptor supplies the post-split border re-resolution that this border
            // model needs.
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Collapsed(this);
            SolutionHelper sh = new SolutionHelper();
            sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }


        public override BlockLevelNode splitImpl(
            RenderingContext rc, 
            ibex4.collections.AreaStack stack, 
            ibex4.regions.FORegion region, 
            ibex4.layout.Solution best, 
            ExtendedList<object> regionUnpositionedBlocks, 
            int current_column_number)
        {
            // With no rows in any body, null is returned and no split is attempted.
            if (this.getRowCountInAllBodies() == 0) // nothing to split so return
            {
                return null;
            }
            ibex4.layout.SolutionHelper sh = new ibex4.layout.SolutionHelper();
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTable_Fixed_Collapsed(this);
            // head is the part placed in the current region, as built by the SolutionHelper with
            // this table's collapsed adaptor.
            BlockLevelNode head = sh.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);

            return head;
        }

        public override FOTable createObjectOfSameClass(RenderingContext rc)
        {
            return new FOTableWithFixedHeaders_Collapsed_Borders(rc);
        }

    }
}
