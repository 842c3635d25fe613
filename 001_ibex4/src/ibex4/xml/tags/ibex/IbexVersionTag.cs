/*
 * Creates the IbexVersion inline node, applies its attributes, appends it to the current text
 * destination and pushes it on the context stack.
 */
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.logging;
using ibex4.formattingobjects.inline;


namespace ibex4.xml.tags.ibex

{
    class IbexVersionTag : Tag
    {
        public override void start(RenderingContext rc, XMLContext context,
                ExtendedMap<string,string> attrs)
        {
           InlineLevelNode node = new ibex4.formattingobjects.inline.IbexVersion(rc);
    
           node.setProperties_ZOrder_Parent(attrs, context, true);
           appendInlineToCurrentTextDestination(context, node);
           context.push(node);

        }
    }
}
