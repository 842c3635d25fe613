/*
 * Recognises the declarations element without building anything, since both start and end are
 * empty.
 */
using ibex4.collections;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class DeclarationsTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
		}

		public override void end (RenderingContext rc, XMLContext context)
		{
		}
	}
}
