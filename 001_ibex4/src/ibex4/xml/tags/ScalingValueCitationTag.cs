/*
 * Turns a scaling-value-citation element into an inline node, attaches it to the current text
 * destination and leaves it pushed on the context stack.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.renderer;
using System;

namespace ibex4.xml.tags
{
    class ScalingValueCitationTag : Tag

    {

        public override void start(RenderingContext rc, XMLContext context, ExtendedMap<String, String> attrs)
        {

            InlineLevelNode ilm = new FOScalingValueCitation(rc);
            ilm.setProperties_ZOrder_Parent(attrs, context, true);

            // A missing ref-id only logs a warning; the node is still appended and pushed.
            if (!ilm.GetHasProperty(Ids.Ids_ref_id))
            {
                Logger.getLogger().warning("a scaling-value-citation does not have a ref-id attribute");
            }

            String ref_id = ilm.@get(Ids.Ids_ref_id).getSpecifiedWithUnits();


            appendInlineToCurrentTextDestination(context, ilm);

            context.push(ilm);
        }


    }
}
