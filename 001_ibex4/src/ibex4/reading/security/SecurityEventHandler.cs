using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.reading.security
{
    /// <summary>
    /// When an ibex:security element is encountered.
    /// </summary>
	class SecurityEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when an ibex:security element is encountered
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			SecurityNode node = new SecurityNode(rc);

            // we need access to the node in later events
			rc.setSecurityNode(node);

			node.createProperties(evnt.context, evnt.attrs);

            evnt.context.push(node);

			// The node is always created and pushed; document-level security attributes are
			// applied only when the context has a document.
			if (evnt.context.document != null)
			{
				evnt.context.document.setSecurityAttributes(evnt.attrs);
			}
		}
	}
}
