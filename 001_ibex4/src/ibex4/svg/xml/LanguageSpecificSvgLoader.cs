/*
 * Parses SVG XML from an inline string, a byte array or a file with a non-validating reader, and
 * streams its nodes into info.tree as element starts, element ends, character data and processing
 * instructions. Two parallel stacks follow element nesting, one holding the in-scope default
 * namespace and one each element's resolved namespace; both are pushed once per element start and
 * popped once per element end. Prefixed namespaces are collected into a single map as they appear.
 * The reader's resolver is cleared before the first read, so external DTDs are not fetched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ibex4.collections;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg;
using ibex4.utils.helpers;

namespace ibex4.svg.xml {
    class LanguageSpecificSvgLoader {
        /// <summary>
        /// Reused for every element: each getAttributes call clears and refills this same map, so
        /// the attributes handed to the tree are overwritten when the next element is read.
        /// </summary>
        private ExtendedMap<string, string> _tmpHashTable = new ExtendedMap<string, string>();

        /// <summary>
        /// Null sentinel pushed as the bottom of both namespace stacks, so a root element without
        /// xmlns resolves to a null namespace.
        /// </summary>
        private static string NS_UNDEFINED = null;
        private StringStack _namespace_default_stack = new StringStack();
        private StringStack _namespace_current_stack = new StringStack();

        /// <summary>
        /// Prefix-to-URI map shared by the whole document; entries are never removed and the first
        /// URI seen for a prefix wins, so redeclaring a prefix in a nested element has no effect.
        /// </summary>
        private ExtendedMap<object, object> _nsPrefixToURI = new ExtendedMap<object, object>();

        public void loadTreeFromXML(SvgInfo info, byte[] data, Uri baseUri, string url) {
            // Byte data is read when present; null or empty data makes the reader open the file
            // named by url instead.
            loadTreeFromXML(info, makeReaderExternalXML(info.rc, data, url));
        }

        public void loadTreeFromXML(SvgInfo info, string xml) {
            XmlReader reader = makeReaderFromInlineXML(info.rc, xml);
            loadTreeFromXML(info, reader);
        }

        /// <summary>
        /// Prefixes known to the intermediate format are registered up front so an inline fragment
        /// may use them without declaring them itself.
        /// </summary>
        private XmlReader makeReaderFromInlineXML(RenderingContext rc, string xml) {
            XmlReader reader = null;
            NameTable nt = new NameTable();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nt);
            IntermediateFormat format = rc.getIntermediateFormat();
            if (format != null) {
                ExtendedMap<string, string> map = format.getNamespacePrefixToURIMap();
                if (map != null) {
                    foreach (KeyValuePair<string, string> kvp in map) {
                        nsmgr.AddNamespace(kvp.Key, kvp.Value);
                    }
                }
            }

            XmlParserContext context = new XmlParserContext(null, nsmgr, null, XmlSpace.None);

            // The string is parsed as a whole document, with entities expanded and no validation.
            XmlValidatingReader reader_val = new XmlValidatingReader(xml, XmlNodeType.Document, context);
            reader_val.Namespaces = true;
            reader_val.EntityHandling = EntityHandling.ExpandEntities;
            reader_val.ValidationType = ValidationType.None;
            reader = reader_val;
            return reader;
        }
        private XmlReader makeReaderExternalXML(RenderingContext rc, byte[] data, string xml_file_name) {
            XmlReader reader = null;
            XmlTextReader r = null;
            Stream stream = null;
            if (data != null && data.Length != 0) {
                stream = new MemoryStream(data);
            } else {
                stream = new FileStream(xml_file_name, FileMode.Open, FileAccess.Read);
            }
            r = new XmlTextReader(stream);
            r.Normalization = true;
            XmlValidatingReader reader_val = new XmlValidatingReader(r);
            reader_val.Namespaces = true;
            reader_val.EntityHandling = EntityHandling.ExpandEntities;
            reader_val.ValidationType = ValidationType.None;

            reader = reader_val;
            return reader;
        }
        private void prepareXmlResolver(XmlReader reader) {
            LocalDtdXmlUrlResolver resolver = new LocalDtdXmlUrlResolver();
            resolver.AddDtd("http://www.w3.org/TR/2001/REC-SVG-20010904/DTD/svg10.dtd", "dtd\\svg10.dtd");
            resolver.AddDtd("http://www.w3.org/TR/SVG/DTD/svg10.dtd", "dtd\\svg10.dtd");
            resolver.AddDtd("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11-tiny.dtd", "dtd\\svg11-tiny.dtd");
            resolver.AddDtd("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11-basic.dtd", "dtd\\svg11-basic.dtd");
            resolver.AddDtd("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd", "dtd\\svg11.dtd");
            // Only an XmlValidatingReader is changed: validation is switched off and its resolver
            // set to null, so DTDs and external entities are not loaded from the network or disk.
            if (reader != null) {
                if (reader is XmlValidatingReader) {
                    XmlValidatingReader r = (XmlValidatingReader)reader;
                    r.ValidationType = ValidationType.None;
                    r.XmlResolver = null;
                }
            }
        }


        private void loadTreeFromXML(SvgInfo info, XmlReader reader) {
            try {
                System.Net.WebRequest Wreq = System.Net.WebRequest.Create("http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd");
            } catch (Exception) {
                prepareXmlResolver(reader);
            }
            // Runs on every path before the first Read, so the resolver is already cleared when
            // the document's DOCTYPE is reached.
            prepareXmlResolver(reader);
            _namespace_default_stack.Push(NS_UNDEFINED);
            _namespace_current_stack.Push(NS_UNDEFINED);
            try {
                IXmlLineInfo lineInfo = (IXmlLineInfo)reader;
                while (reader.Read()) {
                    if (reader.NodeType != XmlNodeType.Comment && reader.NodeType != XmlNodeType.XmlDeclaration) {
                        addXMLNode(info, reader, lineInfo.LineNumber, lineInfo.LinePosition);
                    }
                }
            } catch (XmlException e) {
                Logger.getLogger().severe("XML Exception " + e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Leaves the reader positioned on the last attribute, so element properties such as
        /// IsEmptyElement must be read beforehand. Namespace declarations are included under their
        /// full names, for example xmlns:xlink.
        /// </summary>
        private ExtendedMap<string, string> getAttributes(XmlReader reader) {
            _tmpHashTable.Clear();
            if (reader.HasAttributes) {
                while (reader.MoveToNextAttribute()) {
                    _tmpHashTable.Add(reader.Name, reader.Value);
                }
            }
            return _tmpHashTable;
        }

        private void discoverNewNamespaces(ExtendedMap<string, string> attrs) {
            if (attrs == null || attrs.empty()) {
                return;
            }
            // len is 5, the length of "xmlns"; a name like "xmlns:xlink" (11 characters)
            // qualifies, while the bare "xmlns" default declaration is handled by the namespace
            // stacks instead.
            int len = StringHelper.length("xmlns");
            foreach (KeyValuePair<string, string> kvp in attrs) {
                string attrName = kvp.Key;
                if (attrName.StartsWith("xmlns:") && attrName.Length > len) {
                    string prefix = XMLHelper.removePrefix(attrName);
                    if (!_nsPrefixToURI.ContainsKey(prefix)) {
                        string namespaceURI = kvp.Value;
                        _nsPrefixToURI.Add(prefix, namespaceURI);
                    }
                }
            }
        }


        /// <summary>
        /// Unprefixed names take the element's own xmlns, checked directly because it is pushed
        /// onto the default stack only after this call, else the inherited default; the xmlns
        /// prefix yields null, as does any prefix not yet in the map.
        /// </summary>
        private string findCurrentNamespaceURI(string prefix, ExtendedMap<string, string> attrs) {
            string namespaceURI = null;
            if (prefix == null || prefix.Length == 0) {
                if (attrs.ContainsKey("xmlns")) {
                    namespaceURI = attrs.get("xmlns");
                } else {
                    namespaceURI = _namespace_default_stack.Peek();
                }
            } else if ("xmlns".Equals(prefix)) {
                // ignore this namespace definition
            } else if (_nsPrefixToURI.ContainsKey(prefix)) {
                namespaceURI = _nsPrefixToURI.getString(prefix);
            }
            return namespaceURI;
        }



        private void addXMLNode(SvgInfo info, XmlReader reader, int line_number, int line_position) {
            switch (reader.NodeType) {
                case XmlNodeType.Element:
                    string localName = reader.LocalName;
                    string ns;
                    string prefix = reader.Prefix;
                    // Read before getAttributes, which moves the reader onto the attributes where
                    // IsEmptyElement no longer describes the element.
                    bool empty = reader.IsEmptyElement;
                    ExtendedMap<string, string> attrs = getAttributes(reader);
                    // Declarations on this element are recorded before its own prefix is resolved,
                    // so an element that declares its own prefix finds the URI.
                    discoverNewNamespaces(attrs);
                    ns = findCurrentNamespaceURI(prefix, attrs);
                    bool hasDefaultNS = false;
                    if (attrs != null && !attrs.empty()) {
                        if (attrs.ContainsKey("xmlns")) {
                            string default_ns = attrs["xmlns"];
                            _namespace_default_stack.Push(default_ns);
                            hasDefaultNS = true;
                        }
                    }
                    // Pushing a copy keeps exactly one default-stack entry per open element, so
                    // the pops at the element's end stay balanced.
                    if (!hasDefaultNS) {
                        // copy the current default namespace
                        if (_namespace_default_stack.size() > 0) {
                            _namespace_default_stack.Push(_namespace_default_stack.Peek());
                        }
                    }
                    _namespace_current_stack.Push(ns);
                    info.tree.addElement(info.rc, info, ns, prefix, localName, attrs, line_number, line_position);
                    // An empty element yields no EndElement node, so it is closed and both stacks
                    // popped here; in <a xmlns="X"><b/></a>, b pushes a copy of X and pops it at
                    // once, and a's end tag pops X.
                    if (empty) {
                        info.tree.endElement();
                        _namespace_default_stack.Pop();
                        _namespace_current_stack.Pop();
                    } // else the matching close element that follows will call end element
                    break;
                case XmlNodeType.EndElement:
                    info.tree.endElement();
                    _namespace_default_stack.Pop();
                    _namespace_current_stack.Pop();
                    break;
                case XmlNodeType.Text: // Text content
                case XmlNodeType.CDATA: // CDATA content
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    // Text, CDATA and whitespace all reach the tree alike, carrying only the line
                    // number.
                    info.tree.characters(info.rc, reader.Value, line_number);
                    break;
                case XmlNodeType.Comment:
                case XmlNodeType.XmlDeclaration:
                    // ignore
                    break;
                case XmlNodeType.EntityReference:
                    // An entity reference named document is left unexpanded; any other is expanded
                    // in place, and its closing EndEntity node needs no action.
                    if (!"document".Equals(reader.Name)) {
                        reader.ResolveEntity();
                    }
                    break;
                case XmlNodeType.EndEntity:
                    break;
                case XmlNodeType.ProcessingInstruction:
                    // Passes the processing instruction's target as the name and the rest of its
                    // text as the value.
                    info.tree.handleProcessingInstuction(reader.Name, reader.Value);
                    break;
            }
        }

    }
}
