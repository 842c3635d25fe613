/*
 * Walks one section of the intermediate format and sends start and end elements to handlers looked
 * up by local name. Subclasses fill _eventMap in their constructors and supply the iterator, an
 * optional finished test and optional character handling. create reads events in order and keeps
 * an XMLContext holding a depth and a node stack shared with the handlers. It closes the iterator
 * when the walk ends.
 */
using ibex4.intermediateformat;
using ibex4.collections;
using ibex4.xml;

namespace ibex4.reading {
internal abstract class XMLEventReader {
    /// <summary>
    /// Keyed by local element name only. The namespace is checked separately before the lookup.
    /// </summary>
    protected XMLEventMap _eventMap = new XMLEventMap();
    protected abstract IFIterator getIterator(IntermediateFormat iform);
    /// <summary>
    /// Tested at each end element against the node on top of the context stack. Returning true ends
    /// the walk before that end element reaches its handler.
    /// </summary>
    protected virtual bool finished(logical.ObjectWithAttributes node) {
        return false;
    }
    public void create(renderer.RenderingContext rc) {
        XMLContext context;
        context = new XMLContext();
        context.xml_depth = 0;
        context.document = (logical.FODocument_Implementation)rc.getDocument();
        IntermediateFormat iform;
        iform = rc.getIntermediateFormat();
        IFIterator iterator;
        iterator = getIterator(iform);
        // A subclass with nothing to read returns null, and create then does nothing further.
        if(iterator == null) {
            return;
        }
        context.current_itr = iterator;
        XMLEvent xmle;
        xmle = new XMLEvent();
        xmle.iterator = iterator;
        bool finished_loop;
        finished_loop = false;
        string nsuri = null;
        while(!finished_loop && iterator.read()) {
            ibex4.constants.node_type ntype;
            ntype = iterator.getType();
            XMLEventHandler handler = null;
            string name;
            name = iterator.getName();
            // Handlers are looked up only for elements in the FO namespace or the extension
            // namespace recognised by the intermediate format. Any other element gets no handler.
            if(ntype == ibex4.constants.node_type.start_element ||
               ntype == ibex4.constants.node_type.end_element) {
                nsuri = iterator.getNamespaceURI();
                if(iform.getIsFONamespace(nsuri) ||
                    iform.getIsIbexNamespace(nsuri)) {
                    handler = (XMLEventHandler)_eventMap[name];
                }
            }
            switch(ntype) {
            case ibex4.constants.node_type.start_element:
            {
                context.xml_depth++;
                if(handler != null) {
                    xmle.attrs = iterator.getAttributes();
                    // Handlers always receive a non-null attribute map, empty when the element has
                    // no attributes.
                    if(xmle.attrs == null) {
                        xmle.attrs = new ExtendedMap<string, string>();
                    }
                    xmle.context = context;
                    handler.OnStart(rc, xmle);
                } else {
                    if(!ibex4.utils.helpers.StringHelper.empty(nsuri)) {
                        logging.Logger.getLogger().info(
                            "unhandled element:" + nsuri + ":" + name
                        );
                    } else {
                        logging.Logger.getLogger().info(
                            "unhandled element:" + name
                        );
                    }
                    // An unhandled element still pushes a placeholder, so its end element has
                    // something to pop and the stack stays balanced.
                    context.push(
                        new logical.ObjectWithAttributes(rc)
                    );
                }
            }
            break;
            case ibex4.constants.node_type.end_element:
            {
                context.xml_depth--;
                logical.ObjectWithAttributes node;
                node = context.peek();
                if(finished(node)) {
                    finished_loop = true;
                }
                else if(handler != null) {
                    handler.OnEnd(rc, context);
                }
                else if(context.getMainStackSize() > 0) {
                    context.pop();
                }
            }
            break;
            case ibex4.constants.node_type.characters:
            {
                string text;
                text = iterator.getCharacters();
                characters(rc, context, text);
            }
            break;
            }
        }
        if(iterator != null) {
            iterator.close();
        }
    }
    protected virtual void characters(renderer.RenderingContext rc, XMLContext context, string text) {
    }
}
}
