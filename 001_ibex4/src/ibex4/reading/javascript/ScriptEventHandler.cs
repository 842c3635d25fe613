/*
 * Handles a script element's start: builds a JavascriptNode from its attributes, registers it on
 * the rendering context and pushes it, then gives the context a new, empty JavascriptCodeBlock.
 */
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils;
using ibex4.xml;

namespace ibex4.reading.javascript
{
	class ScriptEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			JavascriptNode jnode = new JavascriptNode(rc);

			rc.setJavascriptNode(jnode);

			jnode.createProperties(evnt.context, evnt.attrs);
			evnt.context.push(jnode);

            JavascriptCodeBlock jcb = new JavascriptCodeBlock();
            rc.setJavascriptCodeBlock(jcb);
		}

	}
}
