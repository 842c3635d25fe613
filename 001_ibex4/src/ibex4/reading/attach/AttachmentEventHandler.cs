/*
 * On each start event, builds an embedded-file node, registers it as an attachment, applies the
 * event attributes and pushes it.
 */
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.reading.attach {
	class AttachmentEventHandler : XMLEventHandler {
		public override void OnStart(RenderingContext rc, XMLEvent evnt) {
			var efn = new EmbeddedFileNode(rc);
			rc.addAttachment(efn);
			efn.createProperties(evnt.context, evnt.attrs);
			evnt.context.push(efn);
		}
	}
}
