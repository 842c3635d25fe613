using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors
{
    /**
    * Visitor to populate the index with all elements both
    * real and pseudo from a solution in which everything
    * has been packed with logical markers
    */
    internal class IndexAllElementsInSolutionVisitor : VisitorWithStack
    { 
        private RenderingContext _rc;
        private ExtendedMap<Object, Object> _index;
        
        public IndexAllElementsInSolutionVisitor(RenderingContext rc, ExtendedMap<Object, Object> index)
        {
            _index = index;
            _rc = rc;
        }
        
        public override void visit(ObjectWithAttributes target)
        {
            // The element is keyed by itself, so visiting the same object twice leaves a single
            // entry. The map then serves as a set for MatchKeysVisitor.
            _index[target] = target;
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
