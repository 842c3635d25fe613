/*
 * Handles the bidi-override element by pushing an inline wrapper and flagging that bidi processing
 * or shaping is needed. Start characters go in after the push and end characters before the pop.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class BidiOverrideTag : TagWithBidiFunctions
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			FOInline bidi_override = new FOBidiOverride (rc);
			bidi_override.setProperties_ZOrder_Parent (attrs, context, true);
			context.pushWrapper (bidi_override);
			insertBidiStartCharacters (rc, context, bidi_override);
			rc.setBidiProcessingOrShapingRequired (true);
		}

		public override void end (RenderingContext rc, XMLContext context)
		{
			// Reads the wrapper without removing it, so the end characters are inserted while it
			// is still current.
			var bidi_override = (FOInline)context.peekWrapperStack ();
			insertBidiEndCharacters (rc, context, bidi_override);
			context.popWrapper ();
		}
	}
}
