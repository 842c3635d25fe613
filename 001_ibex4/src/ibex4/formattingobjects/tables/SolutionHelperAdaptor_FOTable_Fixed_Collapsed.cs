/*
 * Post-split adaptor for fixed-header tables that use collapsed borders. After a split it applies
 * the omit-on-break header and footer rules and then re-resolves the after border of the last row
 * in the head part. Under collapsing, that border depends on what follows the row. The static
 * re-resolve step is also reused by the variable-header collapsed adaptor.
 */
namespace ibex4.formattingobjects.tables
{
    using ibex4.collections;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.properties;
    using ibex4.renderer;
    using ibex4.regions;
    using ibex4.utils;
    using ibex4.utils.borderresolvers;

    class SolutionHelperAdaptor_FOTable_Fixed_Collapsed : SolutionHelperAdaptor_FOTable_Fixed
    {
        public SolutionHelperAdaptor_FOTable_Fixed_Collapsed(FOTableWithFixedHeaders block)
            : base(block)
        {
        }


        /// <summary>
        /// Resolves only the after border of the head's last row, against the head's footer if it
        /// has one. The resolver depends on direction: right-to-left tables use
        /// CollapsedBorderResolverRTL and the rest use CollapsedBorderResolverLTR. Afterwards it
        /// recalculates the block progression dimension from the inside out: row, then its body,
        /// then the table argument.
        /// </summary>
        public static void postSplitProcessing_recollapseLastBorder(
            RenderingContext rc,
            AreaStack stack,
            FOTable table, 
            FOTable head)
        {
            // Always re-resolves the last border if the table is broken over area because under collapse border
            // algorithm cell borders are replaced by row borders and so on.
            if (head == null || stack == null)
            {
                return;
            }

            // The head is what gets inspected here, even though it is named remainder; an empty
            // head stops the method with no changes.
            FOTable remainder = head;
            if (remainder.empty())
            {
                return;
            }


            FOTableRow last_row = null;
            FOTableBody last_row_body = null;
            FOTableFooter footer = remainder.getFooter();
            // With a footer present, the last row is taken from the footer; otherwise it comes
            // from the last body of the head.
            if (footer == null)
            {
                last_row_body = head.last();
            }
            else
            {
                last_row_body = footer;
            }
            // An empty last body or footer has no row to resolve, so the method returns before
            // creating a resolver.
            if (last_row_body.empty())
            {
                return;
            }
            last_row = last_row_body.getLastRow();


            FOTableFooter first_footer = null;
            if (footer != null)
            {
                first_footer = footer;
            }

            bool retain_after_border_on_split = remainder.getRetainAfterBorderOnSplit();
            bool rtl = remainder.getRTL();

            if (rtl)
            {
                CollapsedBorderResolverRTL resolver = new CollapsedBorderResolverRTL(rc, remainder.getParent(), remainder, last_row_body);
                resolver.resolveAfterBorderOnly(last_row, first_footer, retain_after_border_on_split, rtl);
            }
            else
            {
                CollapsedBorderResolverLTR resolver = new CollapsedBorderResolverLTR(rc, remainder.getParent(), remainder, last_row_body);
                resolver.resolveAfterBorderOnly(last_row, first_footer, retain_after_border_on_split, rtl);
            }
            // The sizes are recalculated child first because each parent's dimension depends on
            // its child's recalculated height after the border change.
            last_row.recalculateOwnBlockProgressionDimension(rc);
            last_row_body.recalculateOwnBlockProgressionDimension(rc);
            table.recalculateOwnBlockProgressionDimension(rc);
        }

        public override void postSplitProcessing(
            RenderingContext rc, 
            ibex4.collections.AreaStack stack, 
            ibex4.regions.FORegion region, 
            BlockLevelNode head, 
            bool didSplitLastRow,
            int current_column_number)
        {
            FOTableWithFixedHeaders head_table = (FOTableWithFixedHeaders)head;
            this.postSplitProcessing_setHeadersOnRemainderAndHead(rc, stack, (FOTableWithFixedHeaders)head_table);
            SolutionHelperAdaptor_FOTable_Fixed_Collapsed.postSplitProcessing_recollapseLastBorder(rc, stack, _fixed_table, head_table);
        }
    }
}
