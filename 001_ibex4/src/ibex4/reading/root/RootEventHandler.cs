using ibex4.utils;
using ibex4.renderer;
using ibex4.xml;
using ibex4.logical;

namespace ibex4.reading.root
{
	class RootEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{

            FODocument_Implementation document = ev.context.document;
                
            // Root attributes go to the document itself; unlike the other handlers, nothing is
            // pushed onto the context.
            document.createProperties(ev.context, ev.attrs);


            // stop processing (our iterator is at the end of the file so it will not stop without this call).
            ev.iterator.setFinished(true);
		}

		public override void OnEnd(RenderingContext rc, XMLContext context)
		{
			base.OnEnd(rc, context);


		}

	}
}
