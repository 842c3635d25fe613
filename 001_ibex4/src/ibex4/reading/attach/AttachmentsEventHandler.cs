/*
 * On each start event, pushes a new embedded-files node onto the context stack with no other
 * setup.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.reading.attach {
	class AttachmentsEventHandler : XMLEventHandler {
		public override void OnStart(RenderingContext rc, XMLEvent evnt) {
			evnt.context.push(new EmbeddedFilesNode(rc));
		}
	}
}
