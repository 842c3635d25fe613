using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;


namespace ibex4.visitors
{
    /**
    * Software may add attributes to logical elements after they have been
    * delivered. But logical elements are logically immutable: anything user
    * facing must not be edited. This visitor applies the FOMarkers found in a
    * solution to the markers of a table fragment.
    */
    internal class FragmentUpdateVistor : VisitorWithStack
    {
        private TableFragment m_fragment;
        
        private ObjectWithAttributes m_last_row_for_markers;
        
        private Boolean m_finished = false;
        private Int32 m_rows_done;
        
        /*
        *  last_row can be null, and visits everything
        */
        public FragmentUpdateVistor(TableFragment frag, ObjectWithAttributes last_row_for_markers)
        {
            m_fragment = frag;
            m_last_row_for_markers = last_row_for_markers;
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
        /// The finished flag is set only when the last row is popped, which is after its whole
        /// subtree has been visited, so markers inside that row are still applied. With a null last
        /// row the flag is never set and the whole tree is visited.
        /// </summary>
        public override void pop()
        {
            Object o = peek();
            
            if (o == m_last_row_for_markers)
            {
                m_finished = true;
            }
            
            base.pop();
        }

        public override Boolean getFinished()
        {
            return m_finished;
        }
        
        public override void visit(ObjectWithAttributes target)
        {
            if (target == null)
            {
                return;
            }
            
            if (target is FOTableRow)
            {
                  
                  m_rows_done++;
            }
            

            
            // Marker keys must be strings and the values lists of FOMarker, or the casts throw.
            // Each marker is added with the target's first-part and last-part flags.
            ExtendedMap<Object, Object> mymarkers =target.getMarkers();    
            if (ExtendedMap<Object, Object>.empty(mymarkers))
            {
                return;
            }
            foreach (var kvp in mymarkers)
            {
                foreach(FOMarker f in (ExtendedList<Object>)kvp.Value)
                    m_fragment.addMarker((String)kvp.Key, f, target.getIsFirst(), target.getIsLastPart());
            }
        }
    }
}
