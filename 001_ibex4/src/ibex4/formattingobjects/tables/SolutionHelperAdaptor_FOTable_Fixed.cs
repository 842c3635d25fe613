/*
 * Base adaptor for tables whose header and footer stay fixed across a split. It reports fixed
 * headers, does not force the split code path, and holds the table as FOTableWithFixedHeaders. Its
 * shared post-split helper applies the omit-on-break settings.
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

    abstract class SolutionHelperAdaptor_FOTable_Fixed : SolutionHelperAdaptor_FOTable
    {
        protected FOTableWithFixedHeaders _fixed_table;
        public SolutionHelperAdaptor_FOTable_Fixed(FOTableWithFixedHeaders block)
            : base (block)
        {
            _fixed_table = block;
        }
        public override bool getHeadersAreFixed()
        {
            return true;
        }
        public override bool getAlwaysUseSplitCode()
        {
            return false;
        }

     
        /// <summary>
        /// Returns at once when the table has neither header nor footer. Otherwise, when
        /// omit-header-on-break is set, the header is cleared on this adaptor's own table. When
        /// omit-footer-on-break is set, the footer is cleared on the head table. The head argument
        /// must be an FOTableWithFixedHeaders, or the cast throws.
        /// </summary>
        protected void postSplitProcessing_setHeadersOnRemainderAndHead(
            RenderingContext rc, AreaStack stack, FOTable head_table)
        {
          
            FOTableWithFixedHeaders head = (FOTableWithFixedHeaders)head_table;
            FOTableHeader hdr = _fixed_table.getHeader();
            FOTableFooter f = _fixed_table.getFooter();
            if (hdr == null && f == null)
            {
                return;
            }
            if ((hdr != null) && (_fixed_table.getOmitHeaderOnBreak()))
            {
                _fixed_table.setHeader(null);
            }
            if ((f != null) && (_fixed_table.getOmitFooterOnBreak()))
            {
                head.setFooter(null);
            }
        }
    }
}
