/*
 * Reads the properties section, handling properties and custom elements, and stops at the end
 * element whose top stacked node is a PropertiesNode.
 */
using ibex4.intermediateformat;
using ibex4.formattingobjects;

namespace ibex4.reading.properties {
internal class PropertiesReader : XMLEventReader {
    public PropertiesReader() {
        _eventMap.Add("properties",     new PropertiesEventHandler());
        _eventMap.Add("custom",         new PropertiesCustomEventHandler());
    }
    protected override IFIterator getIterator(IntermediateFormat iform) {
        return iform.getPropertiesIterator();
    }
    protected override bool finished(logical.ObjectWithAttributes node) {
        return node is PropertiesNode;
    }
}
}
