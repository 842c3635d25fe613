/*
 * Two handlers for ibex property elements. PropertiesEventHandler creates, registers and pushes a
 * PropertiesNode. When the context has a document, it also applies the same attributes to the
 * document and sets the page mode from them. PropertiesCustomEventHandler pushes an
 * IbexPropertiesCustomNode; when a document exists and the node has a name property, it adds the
 * name and value, as their specified text with units, as a custom document attribute.
 */
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils;
using ibex4.xml;
using ibex4.constants;

namespace ibex4.reading.properties
{
    /// <summary>
    /// When an ibex:properties element is encountered.
    /// </summary>
    class PropertiesEventHandler : XMLEventHandler
    {
        /// <summary>
        /// Called when an ibex:properties element is encountered
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            PropertiesNode node = new PropertiesNode(rc);

            // we need access to the node in later events
            rc.setPropertiesNode(node);

            node.createProperties(evnt.context, evnt.attrs);

            evnt.context.push(node);
            if (evnt.context.document != null)
            {
                evnt.context.document.createProperties(evnt.context, evnt.attrs);

                // set portrait or landscape
                evnt.context.document.setPageMode(evnt.attrs);

            }
        }



    }
    class PropertiesCustomEventHandler : XMLEventHandler
    {
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            IbexPropertiesCustomNode impl = new IbexPropertiesCustomNode(rc);
            impl.createProperties(evnt.context, evnt.attrs);
            evnt.context.push(impl);

            if (evnt.context.document != null)
            {
                bool hasKeyProp = impl.GetHasProperty(Ids.NAME);

                // Without a name property nothing is added, and the value property is read only in
                // this branch.
                if (hasKeyProp)
                {
                    string key = impl.get(Ids.NAME).getSpecifiedWithUnits();
                    string value = impl.get(Ids.VALUE).getSpecifiedWithUnits();

                    evnt.context.document.addCustomAttribute(key, value);
                }

            }
        }
    }

}
