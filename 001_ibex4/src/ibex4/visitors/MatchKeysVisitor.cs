using System;
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors
{
    /**
    * A visitor to match all the items in a target solution with the keys in
    * a previously built up index. When during a traversal an object is discovered
    * which is in the target solution but not a key in the index, the visitor
    * is finished and returns
    */
    internal class MatchKeysVisitor : VisitorWithStack
    {
        private RenderingContext _rc;
        private ExtendedMap<Object, Object> _index;
        private Boolean _failed;
        
        public MatchKeysVisitor(RenderingContext rc, ExtendedMap<Object, Object> index)
        {
            _index = index;
            _rc = rc;
        }
        
        public override void visit(ObjectWithAttributes target)
        {
            
            // Once a miss is found it stays set, and getFinished then ends the traversal at the
            // first element not in the index.
            if (!_index.ContainsKey(target))
            {
                _failed = true;
            }
        }
        
        public override Boolean getFinished()
        {
            return _failed;
        }
        
        public override Boolean getVisitFormattedElements()
        {
            // Formatted elements are not visited, so only non-formatted elements need to be in the
            // index.
            return false;
        }
        
        public override Boolean getVisitInlineContent()
        {
            return true;
        }
    }
    
}
