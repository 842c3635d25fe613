/*
 * Base for tags whose element may sit in inline or block context. It supplies the block-side
 * attachment used when the parent does not take character data.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.regions;
using ibex4.interfaces;
using ibex4.formattingobjects.inline;

namespace ibex4.xml.tags
{
    abstract class TagForElementsWhichCanBeBlockOrInline : Tag
    {
        public virtual void attachChildObjectToParent(XMLContext context, BlockLevelNode block)
        {

            // Unlike the AbstractBlockTag version, skipped ancestors log nothing, and reaching an
            // FOFlow breaks out instead of returning, so the region registration below still runs.
            // An accepting ancestor returns early and skips that registration.
            for (ObjectWithAttributes candidateOwner = block.getParent();
                 candidateOwner  != null;
                 candidateOwner = candidateOwner.getParent()) 
            {
              if (candidateOwner.getCanContainBlockLevelChildren())
              {
                    
                  ((IContainBlocks) candidateOwner).add(block);
                  return;
              }
            
              if (candidateOwner is FOFlow)
              {
                break;
              } 
                            
            }
            
            ObjectWithAttributes parent = block.getParent();
            // Registration needs the direct parent to be flow or static content and a containing
            // region to exist.
            if (parent is AbstractFlowOrStaticContent)
            {
               FORegion flow = context.getContainingRegion();
               if (flow != null)
               {
                    flow.addUnpositionedNormalBlock(block);                    
               }
            }
 
        }
    }
}
