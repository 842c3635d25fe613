/*
 * Base tag handler that turns a block-level element into a BlockLevelNode and wires it into the
 * formatting tree. start builds the node through makeBlock, applies attributes and runs the
 * checkAttributesAndConfigure hook. It then pushes the node, attaches it to the nearest ancestor
 * that accepts blocks and copies the inherited flow name onto it. A node whose direct parent is
 * flow or static content is also registered with its region. end runs preEnd while the node is
 * still on top and then pops it.
 */
using ibex4.utils;
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.exceptions;

namespace ibex4.xml.tags
{
    internal abstract class AbstractBlockTag : Tag
    {

        protected abstract BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, ExtendedMap<string,string> attrs);
        
        /** stub, put in any specific initialization for subclasses where properties are needed to be apparent before
            updateAfterAttributesSet is called*/ 
        protected virtual void checkAttributesAndConfigure(BlockLevelNode block)
        {
        }

        /// <summary>
        /// The default only marks a parent FOFlow as having children; a null block is ignored.
        /// </summary>
        protected virtual void checkPositionInParent(XMLContext context, BlockLevelNode block)
        {
            if (block == null)
            {
                return;
            }

            if ((block.getParent()) is FOFlow)
            {
                ((FOFlow) block.getParent()).setChildrenFound(true);
            }
       }

        public virtual void attachChildObjectToParent(XMLContext context, BlockLevelNode block)
        {
            // Walks up from the block's parent. The first ancestor that accepts block children
            // receives the block, reaching an FOFlow stops silently, and each ancestor passed over
            // logs a warning. If the chain ends with neither, the block is added nowhere.
            for (ObjectWithAttributes candidateOwner = block.getParent();
                 candidateOwner != null;
                 candidateOwner = candidateOwner.getParent())
            {
                if (candidateOwner.getCanContainBlockLevelChildren())
                {
                    ((IContainBlocks) candidateOwner).add(block);
                    return;
                }

                if (candidateOwner is FOFlow)
                {
                    return;
                }

                Logger.getLogger().warning("found a " + block.getDescriptionForErrorMessages() + " at " + block.getXMLLocation() + " inside a " + candidateOwner.getDescriptionForErrorMessages());
            }
        }

        public override void start(RenderingContext rc, XMLContext context,
			       ExtendedMap<string,string> attrs) 
        {    

            string localname = context.getLocalName();

          BlockLevelNode node = makeBlock(rc, context, attrs);
          node.setProperties_ZOrder_Parent(attrs, context, true);
            
          checkAttributesAndConfigure(node);


          node.updateAfterAttributesSet();
      
          string kb = node.get(Ids.SPAN).getString(node);
          // span='all' is only warned about, not rejected, when the parent is not an FOFlow.
          if ("all".Equals(kb))
          {
              if (!(node.getParent() is FOFlow))
              {
                Logger.getLogger().warning("A block level element  at "+node.getXMLLocation()+ " has "+Ids.names[142]+"='all'.  This should only be done on blocks which are immediately children of fo:flow blocks ", null);
              }                    
          }
          
          // push the node
          context.push(node);
          
          checkPositionInParent(context, node); 

          //also insert the reference to it from the parent
          attachChildObjectToParent(context, node);
          
          // The flow name is searched up the context stack after the push. If none is found, the
          // element sits outside any flow and parsing stops with an IbexException.
          Property flow_name = context.getAttributeGoingBackUpStack(Ids.FLOW_NAME);
          if (flow_name == null)
          {
              if (localname == null)
              {
                  localname = "block level";
              }
              throw new IbexException(node.getXMLLocation()+ " error with '"+localname+"' element, cannot determine flow name, is element outside of an fo:flow element?");
          }
          node.addProperty(Ids.FLOW_NAME, flow_name);

          ObjectWithAttributes parent = node.getParent();
          // Only blocks whose direct parent is flow or static content are registered, and only
          // when a containing region exists.
          if (parent is AbstractFlowOrStaticContent)
          {
              FORegion region = context.getContainingRegion();
              if (region != null)
              {
                  region.addUnpositionedNormalBlock(node);
              }
          }

        }

        protected virtual void preEnd(RenderingContext rc , XMLContext context, BlockLevelNode block) 
        {
        	
        }

       public override void end(RenderingContext rc , XMLContext context)
       {
    	   ObjectWithAttributes n = context.peek();
    	   // preEnd sees the node while it is still the top of the stack. The cast assumes that
    	   // top is the BlockLevelNode pushed by start.
    	   preEnd(rc, context, (BlockLevelNode) n);

          context.pop();
       }
    }
}
