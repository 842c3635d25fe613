using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors
{
    
    /**
    * Visits formatted and inline children, finding all instances of
    * FOTableWithVariableHeaders and places each into a list
    * in the order encountered. This includes ALL table splits and tables
    * whose header or footer is defined to be dynamic in content.
    */
    
    internal class FindVariableAndSplitTables : VisitorWithStack
    {
        
        private RenderingContext _rc;
        private ExtendedList<Object> _var_and_split_tables;
        private ExtendedList<Object> _all_tables;
        
        /**
        * @param var_and_split_tables an empty list, which will be added to.
        */
        public FindVariableAndSplitTables(RenderingContext rc, ExtendedList<Object> var_and_split_tables, ExtendedList<Object> all_tables)
        {
            _var_and_split_tables = var_and_split_tables;
            _all_tables = all_tables;
            _rc = rc;
        }
        
        public override Boolean getVisitFormattedElements()
        {
            return true;
        }
        
        public override Boolean getVisitInlineContent()
        {
            return true;
        }
        
        /// <summary>
        /// Every FOTable goes into _all_tables. A table goes into _var_and_split_tables at most
        /// once, in traversal order.
        /// </summary>
        public override void visit(ObjectWithAttributes target)
        {
            if (target == null)
            {
                return;
            }
            if (target is FOTable)
            {
                _all_tables.push_back(target);
            }
            // The return stops a table that is both variable and split from being added a second
            // time.
            if (target is FOTableWithVariableHeaders)
            {
                _var_and_split_tables.push_back(target);
                return;
            }
            // A plain FOTable is listed only if it has been split.
            if (target is FOTable)
            {
                FOTable table = (FOTable)target;
                if (table.getHasBeenSplit())
                {
                    _var_and_split_tables.push_back(target);
                    return;
                }
            }
        }
    }
}
