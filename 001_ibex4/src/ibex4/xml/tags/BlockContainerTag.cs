/*
 * Block tag variant whose only job is to supply a new FOBlockContainer to the shared block-tag
 * handling.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class BlockContainerTag : AbstractBlockTag
	{
		protected override BlockLevelNode makeBlock (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			return new FOBlockContainer (rc);
		}
	}
}
