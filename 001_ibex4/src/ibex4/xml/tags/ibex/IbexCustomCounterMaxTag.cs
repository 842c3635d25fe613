/*
 * Creates the inline node that inserts a custom counter's maximum value, appends it to the current
 * text destination and pushes it.
 */
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.logging;
using ibex4.formattingobjects.inline;
using ibex4.constants;


namespace ibex4.xml.tags.ibex

{
    class IbexCustomCounterMaxTag : Tag
    {

        public override void start(RenderingContext rc, XMLContext context,
                ExtendedMap<string,string> attrs)
        {
           InlineLevelNode node = new ibex4.formattingobjects.inline.FOCustomPageNumberCitation_InsertMaxValue(rc);
      
           node.setProperties_ZOrder_Parent(attrs, context, true);

           // A missing counter-name attribute only logs a warning; the node is still appended and
           // pushed.
           if (!node.GetHasProperty(Ids.COUNTER_NAME))
           {
                Logger.getLogger().warning("ibex:custom-counter-max element is missing the counter-name attribute");
           }

           appendInlineToCurrentTextDestination(context, node);
           context.push(node);

        }
    }
}
