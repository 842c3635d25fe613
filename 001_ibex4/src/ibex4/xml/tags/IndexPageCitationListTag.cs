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
using ibex4.indexing;

namespace ibex4.xml.tags {
	/**

<P>create the fo node FOIndexPageCitationList</P>

*/
internal class IndexPageCitationListTag
: BlockTag
{

    /**
	 
	<P>returns a new FOIndexPageCitationList</P>
	*/
    protected override BlockLevelNode makeBlock(RenderingContext rc , 
			     XMLContext context,
                         ExtendedMap <string,string> attrs) 
    {
        FOIndexPageCitationList node = new FOIndexPageCitationList(rc);
        return node;
    }
    /** <P>
    create the IndexHelper object and have it process the contents of the list.</P>
	*/
   public override void end(RenderingContext rc , XMLContext context)
   {
      ObjectWithAttributes top = context.peek();

     // If the list is not on top of the stack, nothing is popped or generated.
     if (!(top is FOIndexPageCitationList))
      {
            return;
      }

      //grab the condensed contents 
      FOIndexPageCitationList list = (FOIndexPageCitationList) top;
      // Copies the children and then empties the list, so IndexHelper receives the original nodes
      // separately from the list it fills.
      ExtendedList<BlockOrInlineLevelNode> nodes_to_combine = list.getCopyOfChildList();
      list.clear();

      // Popped before generation, so the list is no longer on the stack while IndexHelper runs.
      context.pop();

      ObjectWithAttributes parent = list.getParent();

      // Under a flow, the list stays attached as it is.
      if (parent is FOFlow)
      {
            //index is being run on a top level flow, nothing needed with it
      }
      else
          if (parent is BlockOrInlineLevelNode)
      {
          BlockOrInlineLevelNode parent_node = (BlockOrInlineLevelNode) list.getParent();
        
        if (parent_node != null && !parent_node.empty())
        {
            //remove the last node
            if (parent_node is IHasChildren)
            {
                IHasChildren pnp = (IHasChildren) list.getParent();
                // Detached only when it is the parent's last child, so no other child is ever
                // removed.
                if (pnp.getLastChild() == list)
                {
                    pnp.remove_last();
                }
            }
        }
      } 

      //do the populate
      IndexHelper ih = new IndexHelper();
      ih.generate(rc ,context, list, nodes_to_combine);
   }

}

}
