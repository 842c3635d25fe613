/*
 * Handles a wrapper element, which is kept on a separate wrapper stack rather than pushed as a
 * tree node. start builds an FOWrapper and pushes it with pushWrapper. end pops it and may leave a
 * placeholder carrying the wrapper's properties, inline or block-level to suit the current parent.
 * This happens only when the wrapper still holds the last allocated object number and has an ID or
 * INDEX_KEY property.
 */
using ibex4.interfaces;
using ibex4.collections;
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.exceptions;
using ibex4.constants;

namespace ibex4.xml.tags
{
    class WrapperTag : TagForElementsWhichCanBeBlockOrInline
    {
       
        public override void start(RenderingContext rc, XMLContext context, ExtendedMap<string,string> attrs)
        {
            ObjectWithAttributes node = context.peek();
            FOWrapper wrapper = new FOWrapper(rc);
            // The false argument differs from the other tags in this document, which pass true.
            wrapper.setProperties_ZOrder_Parent(attrs, context, false);
            context.pushWrapper(wrapper);  
        }
        
        public override void end(RenderingContext rc, XMLContext context)
        {
            ObjectWithAttributes node = context.popWrapper();
            
            if (node == null)
            {
                return;
            }

            if (!( node is FOWrapper))
            {
                return;
            }
            
            // A match means no object was numbered after the wrapper; otherwise end returns
            // without a placeholder.
            if (node.getObjectNumber() != rc.getLastAllocatedObjectNumber()) 
            {
                return;
            }

            if (!node.GetHasProperty(Ids.ID) && (!node.GetHasProperty(Ids.INDEX_KEY)) ) 
            {
                return;
            }   
            ObjectWithAttributes parent = context.peek();
            if (parent == null)
            {
                return;   
            }      
            
            //create a placeholder
            if (parent.getCanContainInlineLevelChildren() )  //by inline objects
            {
                FOWrapper_Placeholder_Inline p = new  FOWrapper_Placeholder_Inline(rc);
                // The placeholder takes the wrapper's properties before
                // setProperties_ZOrder_Parent runs with no attribute map of its own.
                p.setProperties(node.getProperties());  //copy 
                p.setProperties_ZOrder_Parent(null, context, true);
                Tag.appendInlineToCurrentTextDestination(context, p);
            }
            else //by block objects
            {
                FOWrapper_Placeholder_BlockLevel p = new FOWrapper_Placeholder_BlockLevel(rc);
                p.setProperties(node.getProperties());  //copy 
                p.setProperties_ZOrder_Parent(null, context, true);
             
                // This is the same ancestor walk as attachChildObjectToParent, but it starts at
                // the stack top rather than at the placeholder's parent. The first block container
                // takes the placeholder, an FOFlow stops silently, and each skipped ancestor logs
                // a warning.
                for (ObjectWithAttributes candidateOwner =  parent;
                 candidateOwner != null;
                 candidateOwner = candidateOwner.getParent()) 
                {
                  if (candidateOwner.getCanContainBlockLevelChildren())
                  {
                      ((IContainBlocks) candidateOwner).add(p);
                      return;
                  }
                    
                  if (candidateOwner is FOFlow)
                  {
                      return;
                  } 
                        
                  Logger.getLogger().warning( "found a "+p.getDescriptionForErrorMessages()+" at "+ p.getXMLLocation()+" inside a "+candidateOwner.getDescriptionForErrorMessages());
                }
            } // block else
        }
    }
}
