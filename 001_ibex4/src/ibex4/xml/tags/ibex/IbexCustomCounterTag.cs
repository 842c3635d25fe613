using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.logging;
using ibex4.formattingobjects.inline;
using ibex4.constants;


namespace ibex4.xml.tags.ibex

{
    /// <summary>
    /// Puts the current value of a named custom counter inline. Without counter-name the node is
    /// still added, with a warning.
    /// </summary>
    class IbexCustomCounterTag : Tag
    {
        /** drops a replacement value into a pdf based on the value of a pdf page level variable which contains the page number
         */
        public override void start(RenderingContext rc, XMLContext context,
                ExtendedMap<string,string> attrs)
        {
           InlineLevelNode node = new ibex4.formattingobjects.inline.FOCustomPageNumberCitation_InsertCurrentValue(rc);
      
           node.setProperties_ZOrder_Parent(attrs, context, true);

           if (!node.GetHasProperty(Ids.COUNTER_NAME))
           {
                Logger.getLogger().warning("ibex:custom-counter element is missing the counter-name attribute");
           }

           appendInlineToCurrentTextDestination(context, node);
           // Pushed so the end tag's pop from Tag.end removes this node.
           context.push(node);

        }
    }
}
