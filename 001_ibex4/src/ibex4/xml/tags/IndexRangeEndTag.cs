/*
 * Handles the index range end element, which may appear in inline or block context. start creates
 * FOIndexRangeEnd_InlineLevel or FOIndexRangeEnd_BlockLevel, attaches it and pushes it on the
 * context stack; end only defers to the base Tag behavior.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.exceptions;
using ibex4.logical;

namespace ibex4.xml.tags {
	/**

<P>create the fo node for an index range end</P>

*/
internal class IndexRangeEndTag
: TagForElementsWhichCanBeBlockOrInline
{
  public override void start(RenderingContext rc , 
			     XMLContext context,
                     ExtendedMap<string,string> attrs)       
    {
     ObjectWithAttributes parent = context.peek();
     ObjectWithAttributes node = null;
    
      // The form depends on whether the current top of the stack accepts character data. If it
      // does, an inline node is appended straight to that parent's text. Otherwise a block node is
      // placed through the ancestor walk of attachChildObjectToParent.
      if (parent.getCanContainCharacterData())
      {
         node = new FOIndexRangeEnd_InlineLevel(rc);
         node.setProperties_ZOrder_Parent(attrs, context, true);
         
         //insert it to the parent
         ITextDestination dest = (ITextDestination) parent;
         dest.push_back(
         (InlineLevelNode) node);
         
         
      }
      else //parent can contain a block
      {
        node = new FOIndexRangeEnd_BlockLevel(rc);
        node.setProperties_ZOrder_Parent(attrs, context, true);
        
        attachChildObjectToParent(context, (FOBlock) node);
      }
        
     context.push(node);
     
    }


  public override void end(RenderingContext rc , XMLContext context)
  {
    base.end(rc, context);
   }

}

}
