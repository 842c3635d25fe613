/*
 * Post-split adaptor for fixed-header tables that use separate borders. It applies the
 * omit-on-break header and footer rules, then drops the after border from the head part and the
 * before border from the remainder.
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

    class SolutionHelperAdaptor_FOTable_Fixed_Separate: SolutionHelperAdaptor_FOTable_Fixed
    {
        public SolutionHelperAdaptor_FOTable_Fixed_Separate(FOTableWithFixedHeaders block)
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
            FOTableWithFixedHeaders head_table = (FOTableWithFixedHeaders)head;
            // Header and footer omission runs before the border removal on head and remainder.
            this.postSplitProcessing_setHeadersOnRemainderAndHead(rc, stack, (FOTableWithFixedHeaders)head_table);
            this.postSplitProcessing_removeAfterBorderFromHead(head_table);
            this.postSplitProcessing_removeBeforeBorderFromRemainder();
        }
    }
}
