/*
 * Closes a change bar by passing the element's attributes, wrapped in a plain attribute object, to
 * the rendering context's removal of the prevailing change bar.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class ChangeBarEndTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			var attributes = new ObjectWithAttributes (rc);
			attributes.setProperties_ZOrder_Parent (attrs, context, false);
			rc.removePrevailingChangeBar (attributes);
		}

		public override void end (RenderingContext rc, XMLContext context)
		{
		}
	}
}
