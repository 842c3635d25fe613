/*
 * On each start event, creates a declarations node, stores it in the rendering context, applies
 * the attributes and pushes it.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.reading.declarations {
	class DeclarationsEventHandler : XMLEventHandler {
		public override void OnStart(RenderingContext rc, XMLEvent evnt) {
			var d = new Declarations(rc);
			rc.setDeclarations(d);
			d.createProperties(evnt.context, evnt.attrs);
			evnt.context.push(d);
		}
	}
}
