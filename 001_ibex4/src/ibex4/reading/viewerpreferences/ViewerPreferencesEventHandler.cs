using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.reading.viewerpreferences
{
	/// <summary>
	/// When an ibex:viewer-preferences element is encountered: creates the
	/// ViewerPreferencesNode with its properties (hide-toolbar, hide-menubar,
	/// hide-window-ui, fit-window, center-window, display-doc-title, print-scaling)
	/// which the catalog reads when it writes the /ViewerPreferences dictionary.
	/// </summary>
	class ViewerPreferencesEventHandler : XMLEventHandler
	{
		/// <summary>
		/// Called when an ibex:viewer-preferences element is encountered
		/// </summary>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			ViewerPreferencesNode node = new ViewerPreferencesNode(rc);

			// the catalog needs access to the node when the document is closed
			rc.setViewerPreferencesNode(node);

			node.createProperties(evnt.context, evnt.attrs);

			evnt.context.push(node);
		}
	}
}
