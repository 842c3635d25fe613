/*
 * Reads script elements from the JavaScript section and ends when a JavascriptNode is on top of
 * the stack at an end element.
 */
using ibex4.intermediateformat;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.logical;
using ibex4.xml;

namespace ibex4.reading.javascript {
internal class JavascriptReader : XMLEventReader {
    public JavascriptReader() {
        _eventMap.Add("script", new ScriptEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getJavascriptIterator();
    }
    protected override bool finished(ObjectWithAttributes node) {
        return node is JavascriptNode;
    }
    /// <summary>
    /// Text is appended to the code block rc currently holds. When none is set, the text is
    /// dropped.
    /// </summary>
    protected override void characters(RenderingContext rc, XMLContext context, string text) {
        JavascriptCodeBlock cb = rc.getJavascriptCodeBlock();
        if(cb != null) {
            cb.code.Append(text);
        }
    }
}
}
