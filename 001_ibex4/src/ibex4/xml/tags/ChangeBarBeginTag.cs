/*
 * Opens a change bar when its element starts: a ChangeBar built from the attributes is registered
 * with the rendering context, and the element's end does nothing.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class ChangeBarBeginTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			var attributes = new ObjectWithAttributes (rc);
			attributes.setProperties_ZOrder_Parent (attrs, context, false);
			var change_bar = new ChangeBar (rc);
			change_bar.setProperties_ZOrder_Parent (attrs, context, false);
			rc.addChangeBar (change_bar);
		}

		public override void end (RenderingContext rc, XMLContext context)
		{
		}
	}
}
