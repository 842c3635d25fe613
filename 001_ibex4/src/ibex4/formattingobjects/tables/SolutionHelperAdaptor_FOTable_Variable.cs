/*
 * Adaptors for tables whose headers are not fixed across a split, with separate and collapsed
 * post-split variants. The base reports non-fixed headers and always asks for the split code path.
 * The separate variant removes the after border from the head and the before border from the
 * remainder. The collapsed variant points the head's header and footer back at the head table and
 * then re-resolves the head's last after border with the fixed collapsed adaptor's static routine.
 */
namespace ibex4.formattingobjects.tables
{
    using ibex4.collections;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.regions;
    using ibex4.utils;

    class SolutionHelperAdaptor_FOTable_Variable : SolutionHelperAdaptor_FOTable
    {
        protected FOTableWithVariableHeaders _var_table;
        public SolutionHelperAdaptor_FOTable_Variable(FOTableWithVariableHeaders block)
            :base(block)
        {
            _var_table = block;
        }
        public override bool getHeadersAreFixed() 
        {
            return false;
        }
        public override bool getAlwaysUseSplitCode()
        {
            // Returning true makes the split code path run for these tables every time.
            return true;
        }
    }

    class SolutionHelperAdaptor_FOTable_Variable_Separate : SolutionHelperAdaptor_FOTable_Variable
    {
        public SolutionHelperAdaptor_FOTable_Variable_Separate(FOTableWithVariableHeaders block)
            : base(block)
        {
        }
        public override void postSplitProcessing(
            RenderingContext rc, 
            ibex4.collections.AreaStack stack, 
            ibex4.regions.FORegion region, 
            BlockLevelNode head, 
            bool didSplitLastRow,
            int current_column_number)
        {
            // The cast throws if the head is not an FOTable.
            FOTable head_table = (FOTable)head; 
            this.postSplitProcessing_removeAfterBorderFromHead(head_table);
            this.postSplitProcessing_removeBeforeBorderFromRemainder();
        }
    }


    class SolutionHelperAdaptor_FOTable_Variable_Collapsed : SolutionHelperAdaptor_FOTable_Variable
    {
        public SolutionHelperAdaptor_FOTable_Variable_Collapsed(FOTableWithVariableHeaders block)
            : base(block)
        {
        }

        public override void postSplitProcessing(
            RenderingContext rc, 
            ibex4.collections.AreaStack stack, 
            ibex4.regions.FORegion region, 
            BlockLevelNode head, 
            bool didSplitLastRow,
            int current_column_number)
        {
            // The cast requires the split head to be an FOTableWithVariableHeaders.
            FOTableWithVariableHeaders head_table = (FOTableWithVariableHeaders)head; 

            FOTableHeader header = head_table.getHeader();
            if (header != null)
            {
                // The header and footer are re-parented to the head table before border
                // resolution, so later steps that reach them through getParent find the head
                // table.
                header.setParent(head_table);
            }
            FOTableFooter footer = head_table.getFooter();
            if (footer != null)
            {
                footer.setParent(head_table);
            }
            // The border step is shared with the fixed-header collapsed adaptor; _var_table is the
            // table whose dimension is recalculated last.
            SolutionHelperAdaptor_FOTable_Fixed_Collapsed.postSplitProcessing_recollapseLastBorder(rc, stack, _var_table, head_table);
        }
    }
}
