using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors
{
    /**
    * Visitor to populate the list with all elements both
    * real and pseudo from a solution in which everything
    * has been packed with logical markers
    */
    internal class ListAllElementsInSolutionVisitor : VisitorWithStack
    
    { 
        private RenderingContext _rc;
        private ExtendedList<Object> _list;
        
        public ListAllElementsInSolutionVisitor(RenderingContext rc, ExtendedList<Object> list)
        {
            _list = list;
            _rc = rc;
        }
        
        public override void visit(ObjectWithAttributes target)
        {
            // Elements are kept in traversal order, formatted and inline alike. An object that is
            // visited twice appears twice.
            _list.push_back(target);
        }
        
        public override Boolean getVisitFormattedElements()
        {
            return true;
        }
        
        public override Boolean getVisitInlineContent()
        {
            return true;
        }
    }
    
}
