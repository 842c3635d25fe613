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

<P>create the fo node FOIndexKeyReference</P>

*/
internal class IndexKeyReferenceTag
: Tag
{
    public override void start(RenderingContext rc , 
			     XMLContext context,
                         ExtendedMap <string,string> attrs)
    {

        FOIndexKeyReference node = new FOIndexKeyReference(rc);
        node.setProperties_ZOrder_Parent(attrs, context, true);

        //insert it into the containing citation list
        FOIndexPageCitationList parent = context.getContainingIndexPageCitationList();
        // Outside a citation list, the node is logged and left unattached.
        if (parent == null)
        {
            Logger.getLogger().info("found a index-key-reference not inside a index-page-citation-list");
        }
        else
        {
            // Appended at the end, so references keep their document order within the list.
            parent.push_back((BlockLevelNode) node);
        }

        //push it anyway so page number prefix suffix can access it at least
        context.push(node);
    }

}

}
