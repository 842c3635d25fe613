/*
 * Creates the range separator node for an index-page-citation-list and records the byte offset of
 * the current element. It then applies the attributes and hands the node to the enclosing
 * FOIndexPageCitationList through setIndexPageCitationRangeSeparator.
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
using ibex4.indexing;

namespace ibex4.xml.tags {
	/**

<P>create the fo node FOIndexPageCitationRangeSeparator</P>

*/
internal class IndexPageCitationRangeSeparatorTag
: Tag
{
    public override void start(RenderingContext rc , 
			     XMLContext context,
         ExtendedMap <string,string> attrs)
    {

        FOIndexPageCitationRangeSeparator node = new FOIndexPageCitationRangeSeparator(rc);
        node.setByteOffset(context.current_itr.getOffsetOfCurrentElement());
        node.setProperties_ZOrder_Parent(attrs, context, true);

        FOIndexPageCitationList parent = context.getContainingIndexPageCitationList();
        // Without an enclosing list, the node is only logged at info level and is not attached to
        // any list.
        if (parent == null)
        {
            Logger.getLogger().info("found a index-page-citation-range-separator not inside a index-page-citation-list");
        }
        else
        {
            parent.setIndexPageCitationRangeSeparator(node);
        }

        // The node is pushed whether or not a list was found, so it becomes the top of the context
        // stack for nested content.
        context.push(node);
    }

}

}
