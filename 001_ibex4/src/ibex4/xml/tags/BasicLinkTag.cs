/*
 * Handles the basic-link element. Start builds a link from the attributes and pushes it as a
 * wrapper, and end pops it, so inline content between the two calls sits inside the link.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.xml;
using ibex4.constants;

namespace ibex4.xml.tags
{
	internal class BasicLinkTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			var link = new FOBasicLink (rc);
			link.setProperties_ZOrder_Parent (attrs, context, true);
			// A link with neither destination only logs a warning and is still pushed, so the
			// matching end still has a wrapper to pop.
			if (!link.GetHasProperty (Ids.EXTERNAL_DESTINATION) && !link.GetHasProperty (Ids.INTERNAL_DESTINATION)) {
				Logger.getLogger ().warning (context.getXMLLocation () + " a basic-link must have either an external-destination attribute or an internal-destination attribute.");
			}
			context.pushWrapper (link);
		}

		public override void end (RenderingContext rc, XMLContext context)
		{
			context.popWrapper ();
		}
	}
}
