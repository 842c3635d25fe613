/*
 * Turns the node stream of an XmlReader into a compact binary event file on disk and, while doing
 * so, builds a tree of headers that record where key formatting-object elements start in that
 * file. addXMLNode keeps two namespace stacks and an element-name stack in step with the document.
 * It writes start, text and end events through IntermediateFormatWriter, and lets a list of header
 * processors place a header for elements such as root, page-sequence, flow and static-content.
 * Known element and attribute names get integer IDs, fixed once for all instances, so they can be
 * written as numbers instead of strings. Later callers get iterators that reopen the file by name
 * at a header's byte offset, and resolve IDs and namespace indices back through the static lookups
 * and getNamespaceURI.
 */
using System.Xml;
using System;
using System.Collections.Generic;
using ibex4.exceptions;
using ibex4.intermediateformat;
using ibex4.io;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;
using ibex4.constants;
using ibex4.collections;
using ibex4.logging;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Order of use follows from the shared state: initialiseTempFile must run before addXMLNode,
    /// because every write goes through the writer it creates. finialise appends the end marker and
    /// closes that writer. The header lookups depend on headers collected during addXMLNode.
    /// deleteTempFile closes the iterators registered through addOpenIterator and removes the file.
    /// </summary>
    class IntermediateFormat
    {
        /// <summary>
        /// Gives each namespace URI seen on an element a small index, in order of first appearance,
        /// so start records carry an int instead of the URI; _index_to_uri_list holds the same URIs
        /// at those indices for getNamespaceURI.
        /// </summary>
        private ExtendedMap<string, int> _uri_to_index_map = new ExtendedMap<string, int>();
        private ExtendedList<object> _index_to_uri_list = new ExtendedList<object>();
        /// <summary>
        /// Maps an element's id attribute to the counter of the page-sequence header most recently
        /// opened when that element started; the first element with a given id wins and later
        /// duplicates are ignored.
        /// </summary>
        private ExtendedMap<string, long> _idToContainingPageSequenceMap = new ExtendedMap<string, long>();

        /// <summary>
        /// Counts elements whose local name is block, in any namespace and anywhere in the
        /// document, and only while the rendering context has a progress callback; otherwise it
        /// stays 0.
        /// </summary>
        private int _block_elements_in_page_sequences_count;
        /// <summary>
        /// Counter of the latest page-sequence header; it is 0 until the first page-sequence is
        /// seen, so ids on elements before it map to 0.
        /// </summary>
        private long _last_page_sequence_header_id;
        /// <summary>
        /// Every flow and static-content header, in the order their elements started, across all
        /// page sequences.
        /// </summary>
        private ExtendedList<object> _all_flow_and_content_headers = new ExtendedList<object>();

        /// <summary>
        /// Running number written into each start record; it starts at 0 and is incremented once
        /// per element start.
        /// </summary>
        private int _ibexSequenceNumber;
        private string _temp_file_name;
        private const int INPUT_BUFFER_SIZE = 1 << 20;
        /// <summary>
        /// Filled through addOpenIterator and emptied through removeClosedIterator; deleteTempFile
        /// closes whatever is still listed.
        /// </summary>
        private ExtendedList<object> _open_iterators = new ExtendedList<object>();//need to close these at the end
        /// <summary>
        /// Order matters: assignHeaderType asks the processors in this order, and the first to
        /// accept an element sets its header type.
        /// </summary>
        private ExtendedList<object> _header_processors = new ExtendedList<object>();
        /// <summary>
        /// The same processors keyed by getName(); an element name found here is one that gets a
        /// header pushed on start and popped on end.
        /// </summary>
        private ExtendedMap<object, object> _header_element_processors_by_name = new ExtendedMap<object, object>();
        /// <summary>
        /// The bottom entry is NS_UNDEFINED; each element pushes either its own xmlns value or a
        /// copy of the top, so an unprefixed element inherits its parent's default namespace.
        /// </summary>
        StringStack _namespace_default_stack = new StringStack(); //for 'xmlns' attributes
        /// <summary>
        /// Its top is the resolved URI of the innermost open element, which decides FO handling of
        /// end tags and text.
        /// </summary>
        StringStack _namespace_current_stack = new StringStack();//for element tags. pushed in element starts and popped in element ends
        /// <summary>
        /// Prefix bindings collected from xmlns:prefix attributes over the whole document; they are
        /// not scoped to elements, and the first URI bound to a prefix is kept.
        /// </summary>
        ExtendedMap<string, string> _nsPrefixToURI = new ExtendedMap<string, string>();
        /// <summary>
        /// Element names that may appear at most once per instance; updateHeadersPush throws on a
        /// repeat.
        /// </summary>
        private static ExtendedMap<object, object> _unique_element_names = new ExtendedMap<object, object>();
        /// <summary>
        /// These four maps are shared by all instances, filled once in the static constructor and
        /// only read afterwards. Element and property IDs come from one counter, so no number is
        /// used for both.
        /// </summary>
        private static ExtendedMap<string, int> _element_name_to_id_map = new ExtendedMap<string, int>();
        private static ExtendedMap<int, string> _element_id_to_name_map = new ExtendedMap<int, string>();
        private static ExtendedMap<string, int> _property_name_to_id_map = new ExtendedMap<string, int>();
        private static ExtendedMap<int, string> _property_id_to_name_map = new ExtendedMap<int, string>();
        /// <summary>
        /// Null is pushed as the bottom of both namespace stacks so Peek has a value before any
        /// xmlns is seen.
        /// </summary>
        private static string NS_UNDEFINED = null;

        /// <summary>
        /// Headers of the header-producing elements that are currently open; the whole stack,
        /// together with the top-level list, is handed to a header processor to place a new header.
        /// </summary>
        private System.Collections.Stack _header_stack = new System.Collections.Stack();
        private ExtendedMap<object, object> _bypassAddresses = new ExtendedMap<object, object>();
        /// <summary>
        /// Created by initialiseTempFile; every event record goes through it.
        /// </summary>
        private IntermediateFormatWriter _intemediate_format_writer;
        /// <summary>
        /// Scratch map reused by getAttributes; its content is replaced on each call.
        /// </summary>
        private ExtendedMap<string, string> _tmpHashTable = new ExtendedMap<string, string>();
        /// <summary>
        /// Local names of open elements, pushed for every start and popped for every end regardless
        /// of namespace.
        /// </summary>
        private System.Collections.Stack _element_name_stack = new System.Collections.Stack();
        /// <summary>
        /// Element names whose text content is written; text inside other known element names is
        /// dropped.
        /// </summary>
        private ExtendedMap<object, object> _text_elements = new ExtendedMap<object, object>();
        /// <summary>
        /// Top-level headers; nested headers live in each header's _subheaders, as placed by the
        /// header processors.
        /// </summary>
        private ExtendedList<object> m_headers = new ExtendedList<object>();
        /// <summary>
        /// Unique element names already seen by this instance.
        /// </summary>
        private ExtendedMap<object, object> _uniqueElementsFound = new ExtendedMap<object, object>();
        /// <summary>
        /// IDs start at 1 and run on across element names, properties, keep properties and space
        /// properties. For example, with 2 element names and 1 prop, the elements get 1 and 2 and
        /// the prop gets 3. A keep name K then takes 4, 5, 6 and 7 for K, K.within-column,
        /// K.within-line and K.within-page.
        /// </summary>
        static IntermediateFormat()
        {
            int id = 1;
            string[] uniqueElementNames = IntermediateFormatConstants.uniqueElementNames;
            string[] names = IntermediateFormatConstants.names;
            string[] props = IntermediateFormatConstants.props;
            string[] keeps = IntermediateFormatConstants.keeps;
            string[] spaces = IntermediateFormatConstants.spaces;
            for (int i = 0; i < uniqueElementNames.Length; i++)
            {
                // Key and value are the same; only membership is checked.
                _unique_element_names.setString(uniqueElementNames[i], uniqueElementNames[i]);
            }

            for (int i = 0; i < names.Length; i++)
            {
                // The prefix is removed so lookups by local name match what writeElementToTempFile
                // is given.
                String nm = XMLHelper.removePrefix(names[i]);
                _element_name_to_id_map[nm] = id;
                _element_id_to_name_map[id] = nm;
                id++;
            }
            for (int i = 0; i < props.Length; i++)
            {
                String nm = props[i];
                _property_name_to_id_map[nm] = id;
                _property_id_to_name_map[id] = nm;
                id++;
            }
            for (int i = 0; i < keeps.Length; i++)
            {
                String nm = keeps[i];
                _property_name_to_id_map[nm] = id;
                _property_id_to_name_map[id] = nm;
                id++;
                _property_name_to_id_map.Add(keeps[i] + ".within-column", id);
                _property_id_to_name_map.Add(id, keeps[i] + ".within-column");
                id++;
                _property_name_to_id_map.Add(keeps[i] + ".within-line", id);
                _property_id_to_name_map.Add(id, keeps[i] + ".within-line");
                id++;
                _property_name_to_id_map.Add(keeps[i] + ".within-page", id);
                _property_id_to_name_map.Add(id, keeps[i] + ".within-page");
                id++;
            }
            for (int i = 0; i < spaces.Length; i++)
            {
                // Each space property takes six consecutive IDs: the name itself and its .minimum,
                // .maximum, .optimum, .conditionality and .precedence components.
                _property_name_to_id_map.Add(spaces[i], id);
                _property_id_to_name_map.Add(id, spaces[i]);
                id++;
                _property_name_to_id_map.Add(spaces[i] + ".minimum", id);
                _property_id_to_name_map.Add(id, spaces[i] + ".minimum");
                id++;
                _property_name_to_id_map.Add(spaces[i] + ".maximum", id);
                _property_id_to_name_map.Add(id, spaces[i] + ".maximum");
                id++;
                _property_name_to_id_map.Add(spaces[i] + ".optimum", id);
                _property_id_to_name_map.Add(id, spaces[i] + ".optimum");
                id++;
                _property_name_to_id_map.Add(spaces[i] + ".conditionality", id);
                _property_id_to_name_map.Add(id, spaces[i] + ".conditionality");
                id++;
                _property_name_to_id_map.Add(spaces[i] + ".precedence", id);
                _property_id_to_name_map.Add(id, spaces[i] + ".precedence");
                id++;
            }
        }

        /// <summary>
        /// Prepares the per-instance namespace stacks, the header processor list and the set of
        /// text-bearing elements; the temporary file is not opened here.
        /// </summary>
        public IntermediateFormat()
        {
            _namespace_default_stack.Push(NS_UNDEFINED);
            _namespace_current_stack.Push(NS_UNDEFINED);

            _header_processors
                .push_back((HeaderProcessor)new HeaderProcessor_Root())
                .push_back((HeaderProcessor)new HeaderProcessor_Declarations())
                .push_back((HeaderProcessor)new HeaderProcessor_PageSequenceWrapper())
                .push_back((HeaderProcessor)new HeaderProcessor_PageSequence())
                .push_back((HeaderProcessor)new HeaderProcessor_StaticContent())
                .push_back((HeaderProcessor)new HeaderProcessor_Flow())
                .push_back((HeaderProcessor)new HeaderProcessor_BookmarkTree())
                .push_back((HeaderProcessor)new HeaderProcessor_PDFX())
                .push_back((HeaderProcessor)new HeaderProcessor_PDFA())
                .push_back((HeaderProcessor)new HeaderProcessor_Properties())
                .push_back((HeaderProcessor)new HeaderProcessor_Attachments())
                .push_back((HeaderProcessor)new HeaderProcessor_Security())
                .push_back((HeaderProcessor)new HeaderProcessor_ViewerPreferences())
                .push_back((HeaderProcessor)new HeaderProcessor_Script())
                .push_back((HeaderProcessor)new HeaderProcessor_LayoutMasterSet())
                .push_back((HeaderProcessor)new HeaderProcessor_FolioPrefix())
                .push_back((HeaderProcessor)new HeaderProcessor_FolioSuffix());

            // Rebuilt from the list so that lookup by element name and the ordered list hold the
            // same processor objects.
            _header_element_processors_by_name.clear();
            foreach (HeaderProcessor headerProcessor in _header_processors)
            {
                _header_element_processors_by_name.setObject(headerProcessor.getName(), headerProcessor);
            }
            // Key and value are the same; characters only checks membership.
            _text_elements.Add("basic-link", "basic-link");
            _text_elements.Add("bidi-override", "bidi-override");
            _text_elements.Add("block", "block");
            _text_elements.Add("bookmark-title", "bookmark-title");
            _text_elements.Add("folio-prefix", "folio-prefix");
            _text_elements.Add("folio-suffix", "folio-suffix");
            _text_elements.Add("index-page-citation-list-separator", "index-page-citation-list-separator");
            _text_elements.Add("index-page-citation-range-separator", "index-page-citation-range-separator");
            _text_elements.Add("index-page-number-prefix", "index-page-number-prefix");
            _text_elements.Add("index-page-number-suffix", "index-page-number-suffix");
            _text_elements.Add("inline", "inline");
            _text_elements.Add("leader", "leader");
            _text_elements.Add("marker", "marker");
            _text_elements.Add("wrapper", "wrapper");
            _text_elements.Add("title", "title");
        }

        /// <summary>
        /// Reverse lookup for the int written in a START_ELEMENT_ID record; the ID comes from the
        /// static constructor.
        /// </summary>
        public static String getElementName(int id)
        {
            return _element_id_to_name_map[id];
        }
        /// <summary>
        /// Same reverse lookup for ATTRIBUTE_ID records, covering plain, keep and space property
        /// names.
        /// </summary>
        public static String getAttributeName(int id)
        {
            return _property_id_to_name_map[id];
        }
        /// <summary>
        /// Writes one start record: event type, line, position, sequence number, namespace index,
        /// prefix, then the name as a string or ID, then each attribute, and a closing
        /// START_ATTRIBUTES_LIST. The header update runs before any of these writes, so a header's
        /// byte offset points at this element's own start record.
        /// </summary>
        private void writeElementToTempFile(RenderingContext rc, String namespace_uri, String prefix, String name, ExtendedMap<string, string> attributes, int lineNumber, int linePosition)
        {
            if (rc.getProgressCallback() != null)
            {
                // Counted only when progress is being reported.
                if ("block".Equals(name))
                {
                    _block_elements_in_page_sequences_count++;
                }
            }
            // Pushed before the header update so the name stack and header stack grow together for
            // this element.
            _element_name_stack.Push(name);
            updateHeadersPush(rc, namespace_uri, name, attributes, lineNumber);

            if (attributes != null)
            {
                // The id is tied to the page-sequence that is open now. For a page-sequence
                // element itself, updateHeadersPush has already set _last_page_sequence_header_id,
                // so its id maps to its own counter.
                if (attributes.ContainsKey("id"))
                {
                    String id = attributes.get("id");

                    if (_idToContainingPageSequenceMap.ContainsKey(id))
                    {
                        /*
                         *Was anticipating that there might be elements with the same ID in different contexts
                         *e.g. page-jump or bookmarks .. but not so,
                         */
                    }
                    else
                    {
                        _idToContainingPageSequenceMap[id] = _last_page_sequence_header_id;
                    }
                }
            }
            bool writeUsingKnownElementID = false;
            if (getIsFONamespace(namespace_uri))
            {
                //We only want to write element names using the element ID if we are certain that
                //we will be able to reliably decipher the names that we have converted to ID's later on
                //Hence we are only going to optimise elements in the FO name space
                if (_element_name_to_id_map.ContainsKey(name))
                {
                    writeUsingKnownElementID = true;
                }
            }

            if (!writeUsingKnownElementID)
            {
                // Plain START_ELEMENT: the name follows as a string, used for names outside the FO
                // namespace or not in the ID map.
                _intemediate_format_writer.writeInt((int)EventID.START_ELEMENT);
            }
            else
            {
                _intemediate_format_writer.writeInt((int)EventID.START_ELEMENT_ID);
            }
            _intemediate_format_writer.writeInt(lineNumber);
            _intemediate_format_writer.writeInt(linePosition);
            // Post-increment, so the first element is numbered 0.
            _intemediate_format_writer.writeInt(_ibexSequenceNumber++);
            int namespace_index = 0;
            // -1 stands for no namespace; getNamespaceURI turns it back into null.
            if (namespace_uri == null)
            {
                namespace_index = -1;
            }
            else if (_uri_to_index_map.ContainsKey(namespace_uri))
            {
                namespace_index = _uri_to_index_map.get(namespace_uri);
            }
            else
            {
                // A new URI gets the next index, equal to the current map size: the first URI seen
                // gets 0, the second 1, and the list is appended at the same position.
                namespace_index = _uri_to_index_map.size();
                _uri_to_index_map.Add(namespace_uri, namespace_index);
                _index_to_uri_list.push_back(namespace_uri);
            }
            _intemediate_format_writer.writeInt(namespace_index);
            // The prefix is always written as a string, even when the name is written as an ID.
            _intemediate_format_writer.writeString(prefix);
            if (!writeUsingKnownElementID)
            {
                _intemediate_format_writer.writeString(name);
            }
            else
            {
                int id = _element_name_to_id_map.get(name);
                _intemediate_format_writer.writeInt(id);
            }

            if (attributes != null)
            {
                // Every attribute is written, including xmlns declarations; a name found in the
                // property map becomes an int ID whatever the element's namespace.
                foreach (KeyValuePair<String, String> kvp in attributes)
                {
                    if (_property_name_to_id_map.ContainsKey(kvp.Key))
                    {
                        int id = _property_name_to_id_map.get(kvp.Key);
                        _intemediate_format_writer.writeInt((int)EventID.ATTRIBUTE_ID);
                        _intemediate_format_writer.writeInt(id);
                    }
                    else
                    {
                        _intemediate_format_writer.writeInt((int)EventID.ATTRIBUTE);//attribute
                        _intemediate_format_writer.writeString(kvp.Key);
                    }
                    // The value always follows as a string, in both forms.
                    _intemediate_format_writer.writeString(kvp.Value);
                }
            }
            // Written after the last attribute record, also when there are none, so every start
            // record ends the same way.
            _intemediate_format_writer.writeInt((int)EventID.START_ATTRIBUTES_LIST);
        }
        /// <summary>
        /// True when the innermost open element's resolved URI is the Ibex namespace; false with
        /// nothing on the stack.
        /// </summary>
        private bool getPrevailingNamespaceIsIbex()
        {
            if (_namespace_current_stack.size() == 0)
            {
                return false;
            }
            String ns = _namespace_current_stack.Peek();
            if (Namespaces.IBEX.Equals(ns))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same test for the FO namespace. When called from writeEndOfElementToTempFile, the
        /// closing element's URI is still on top, because addXMLNode pops only afterwards.
        /// </summary>
        private bool getPrevailingNamespaceIsFO()
        {
            if (_namespace_current_stack.size() == 0)
            {
                return false;
            }
            String ns = _namespace_current_stack.Peek();
            if (Namespaces.FO.Equals(ns))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Closes the innermost element: pops its header when it is an FO or Ibex element with a
        /// header, pops its name and writes END_ELEMENT. Every call must match an earlier start,
        /// since System.Collections.Stack.Pop throws InvalidOperationException on an empty stack.
        /// </summary>
        private void writeEndOfElementToTempFile(RenderingContext rc, int line_number, String diag)
        {
            if (getPrevailingNamespaceIsFO() || getPrevailingNamespaceIsIbex())
            {
                if (_element_name_stack.Count > 0)
                {
                    String name = (String)_element_name_stack.Peek();
                    updateHeadersPop(rc, name);
                }
                else
                {
                    //discard                    
                }
            }
            else
            {
                //namespace not recognised - discard
            }
            // Popped for every namespace, matching the unconditional push in
            // writeElementToTempFile.
            _element_name_stack.Pop();
            _intemediate_format_writer.writeInt((int)EventID.END_ELEMENT);
        }
        /// <summary>
        /// Decides whether text is kept. Text with no open element is dropped. Under an element
        /// name not in the ID map, text is always written. Under a known name it is written only
        /// for the elements in _text_elements. Otherwise it is dropped, with a log message when the
        /// caller says the element is in the FO namespace and the text has non-whitespace.
        /// </summary>
        public void characters(RenderingContext rc, String text, int line_number, bool is_in_fo_namespace)
        {
            if (StringHelper.empty(text))
            {
                return;
            }
            if (_element_name_stack.Count > 0)
            {
                String topname = (String)_element_name_stack.Peek();
                // Checks the local name only, so an element from another namespace that has a
                // known FO name follows the same rules.
                if (_element_name_to_id_map.ContainsKey(topname))
                {
                    if (_text_elements.ContainsKey(topname))
                    { //text allowed
                        writeEscapedText(rc, text);
                    }
                    else
                    {
                        // Stops at the first character that is not a space, newline, carriage
                        // return or tab, so the count ends as 0 or 1.
                        int non_whitespace_length = 0;
                        for (int i = 0; i < text.Length; i++)
                        {
                            char c = text[i];
                            if (c == ' ' || c == '\n' || c == '\r' || c == '\t')
                            {
                                continue;
                            }
                            else
                            {
                                non_whitespace_length++;
                                break;
                            }
                        }
                        if (non_whitespace_length > 0)
                        {
                            if (is_in_fo_namespace)
                            {
                                System.Text.StringBuilder b = new System.Text.StringBuilder();

                                // A second, wider test with Char.IsWhiteSpace. For text holding
                                // only a no-break space, the first loop counts 1, but this loop
                                // finds only whitespace and nothing is logged.
                                bool only_whitespace = true;
                                for (int i = 0; i < text.Length; i++)
                                {
                                    if (!Char.IsWhiteSpace(text[i]))
                                    {
                                        only_whitespace = false;
                                        break;
                                    }
                                }
                                if (!only_whitespace)
                                {
                                    b.Append("found text [" + text + "] inside element " + topname + " at line " + line_number + " which does not support text");
                                    Logger.getLogger().info(b);
                                }
                            }//end of if it is in the FO namespace
                        }//end of if we found some non-whitespace text
                    }  //end of else we may not write text
                }//end of if the element name is in our list of elements that we can optimise writing of
                else
                {
                    writeEscapedText(rc, text);
                }
            }
        }
        /// <summary>
        /// CDATA and ESCAPED_CDATA records both carry the text unchanged; the event type only marks
        /// whether it contains any of the five markup characters listed. For example, "a &lt; b" is
        /// written as ESCAPED_CDATA and "a b" as CDATA. Written text is also passed to the
        /// rendering context to update its bidi flag.
        /// </summary>
        private void writeEscapedText(RenderingContext rc, String text)
        {
            if (text == null || text.Length == 0)
                return;
            char[] chars = { '>', '<', '&', '\'', '"' };
            if (text.IndexOfAny(chars) > -1)
            {
                _intemediate_format_writer.writeInt((int)EventID.ESCAPED_CDATA);
            }
            else
            {
                _intemediate_format_writer.writeInt((int)EventID.CDATA);
            }
            _intemediate_format_writer.writeString(text);
            rc.setBidiCharactersFoundFlag(text);
        }

        /// <summary>
        /// Should run after the last addXMLNode call, so the EOF marker is the final record; the
        /// writer is then flushed and closed.
        /// </summary>
        public void finialise()
        {
            _intemediate_format_writer.writeInt((int)EventID.EOF);
            _intemediate_format_writer.flush();
            _intemediate_format_writer.close();
        }
        /// <summary>
        /// Logs the header tree, one line per header indented by depth spaces, and for each flow
        /// also dumps its event stream from the temp file through Dumpiterator. depth is used as a
        /// Substring length, so a depth beyond the blank string's length makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void dumpHeaders(ExtendedList<object> headers, int depth)
        {
            foreach (IntermediateFormatHeader header in headers)
            {
                string b = "                                                                    ".Substring(0, depth);
                switch (header.type)
                {
                    case header_type.page_sequence:
                        Logger.getLogger().info(b + "(" + header.type + ") @ " + header.byte_offset + " flow-map-reference=" + header.flowMapReference);
                        break;
                    case header_type.flow:
                        Logger.getLogger().info(b + "(" + header.type + ") @ " + header.byte_offset + " flow-name=" + header.flowName);
                        Dumpiterator iterator = new Dumpiterator(this, header.byte_offset, _temp_file_name);
                        iterator.dump();
                        break;
                    case header_type.static_content:
                        Logger.getLogger().info(b + "(" + header.type + ") @ " + header.byte_offset + " flow-name=" + header.flowName);
                        break;
                    default:
                        Logger.getLogger().info(b + "(" + header.type + ") @ " + header.byte_offset);
                        break;
                }
                dumpHeaders(header._subheaders, depth + 1);
            }

        }
        /// <summary>
        /// Starts the dump at the top-level headers with no indent.
        /// </summary>
        public void dump()
        {
            dumpHeaders(m_headers, 0);
        }

        /// <summary>
        /// Pops the header stack only for element names that have a header processor, matching
        /// updateHeadersPush, which pushes only for those names.
        /// </summary>
        private void updateHeadersPop(RenderingContext rc, String name)
        {
            if (_header_element_processors_by_name.ContainsKey(name))
            {
                _header_stack.Pop();
            }
            else
            {

            }//in the vast majority of cases we will be here.. : )
        }
        /// <summary>
        /// Used on resolved element URIs; only an exact string match counts.
        /// </summary>
        public bool getIsFONamespace(String uri)
        {
            if (Namespaces.FO.Equals(uri))
            {
                return true;
            }
            return false;
        }
        public bool getIsIbexNamespace(String uri)
        {
            if (Namespaces.IBEX.Equals(uri))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Searches only the top-level header list and returns the first header of the type in
        /// document order; headers nested as subheaders are not found.
        /// </summary>
        private IntermediateFormatHeader getFirstHeader(header_type requiredType)
        {
            foreach (IntermediateFormatHeader header in m_headers)
            {
                if (header.type == requiredType)
                {
                    return header;
                }
            }
            return null;
        }
        /// <summary>
        /// A missing layout-master-set or root throws, while the optional parts handled by the
        /// getters below return null.
        /// </summary>
        public IFIterator getLayoutMasterSetIterator()
        {
            IntermediateFormatHeader layoutMasterSetHeader = getFirstHeader(header_type.layout_master_set);
            if (layoutMasterSetHeader != null)
            {
                // The iterator starts reading at the header's byte offset, which is the element's
                // own start record.
                return new LayoutMasterSetIterator(this, layoutMasterSetHeader.byte_offset, _temp_file_name);
            }
            throw new Exception("could not locate fo:layout-master-set");
        }
        public IFIterator getRootIterator()
        {
            IntermediateFormatHeader rootHeader = getFirstHeader(header_type.root);
            if (rootHeader != null)
            {
                return new RootIterator(this, rootHeader.byte_offset, _temp_file_name);
            }
            throw new Exception("could not locate fo:root");
        }
        public IFIterator getDeclarationsIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.declarations);
            if (header != null)
            {
                IFIterator result = new DeclarationsIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }
        public IFIterator getJavascriptIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.javascript);
            if (header != null)
            {
                IFIterator result = new JavascriptIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }
        public IFIterator getPropertiesIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.properties);
            if (header != null)
            {
                IFIterator result = new PropertiesIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }

        public IFIterator getSecurityIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.security);
            if (header != null)
            {
                IFIterator result = new SecurityIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }

        public IFIterator getViewerPreferencesIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.viewer_preferences);
            if (header != null)
            {
                IFIterator result = new ViewerPreferencesIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }

        public IFIterator getPDFXIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.pdfx);
            if (header != null)
            {
                IFIterator result = new PDFXIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }

        public IFIterator getPDFAIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.pdfa);
            if (header != null)
            {
                IFIterator result = new PDFAIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }

        public IFIterator getBookmarkTreeIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.bookmark_tree);
            if (header != null)
            {
                IFIterator result = new BookmarkTreeIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Unlike the getters around it, this works from the top-level header list rather than a
        /// byte offset in the file.
        /// </summary>
        public PageSequenceOrPageSequenceWrapperIterator getPageSequenceIterator()
        {
            return new PageSequenceOrPageSequenceWrapperIterator(m_headers);
        }
        /// <summary>
        /// These four getters open an iterator at the given header's byte offset; the header passed
        /// in must not be null.
        /// </summary>
        public PageSequenceContentIterator getPageSequenceContentIterator(IntermediateFormatHeader header)
        {
            return new PageSequenceContentIterator(this, header.byte_offset, _temp_file_name);
        }
        public FlowIterator getFlowIterator(IntermediateFormatHeader flowheader)
        {
            return new FlowIterator(this, flowheader.byte_offset, _temp_file_name);
        }
        public MarkerIterator getMarkerIterator(IntermediateFormatHeader header)
        {
            return new MarkerIterator(this, header.byte_offset, _temp_file_name);
        }
        public StaticContentIterator getStaticContentIterator(IntermediateFormatHeader header)
        {
            return new StaticContentIterator(this, header.byte_offset, _temp_file_name);
        }

        /// <summary>
        /// Returns the flow names of direct subheaders only, in their order; an empty header gives
        /// an empty list.
        /// </summary>
        public static ExtendedList<object> getFlowNames(IntermediateFormatHeader psheader)
        {
            ExtendedList<object> result = new ExtendedList<object>();
            if (IntermediateFormatHeader.empty(psheader))
            {
                return result;
            }
            foreach (IntermediateFormatHeader header in psheader._subheaders)
            {
                if (header.type == header_type.flow)
                {
                    result.push_back(header.flowName);
                }
            }
            return result;
        }
        /// <summary>
        /// Same walk as getFlowNames but returns the headers themselves; null or empty input gives
        /// an empty list.
        /// </summary>
        public static ExtendedList<object> getFlowHeaders(IntermediateFormatHeader psheader)
        {
            ExtendedList<object> result = new ExtendedList<object>();
            if (psheader == null || psheader.empty())
            {
                return result;
            }
            foreach (IntermediateFormatHeader header in psheader._subheaders)
            {
                if (header.type == header_type.flow)
                {
                    result.push_back(header);
                }
            }
            return result;
        }
        /// <summary>
        /// Static-content counterparts of the two flow methods above, with the same null and empty
        /// handling.
        /// </summary>
        public static ExtendedList<object> getStaticContentNames(IntermediateFormatHeader psheader)
        {
            ExtendedList<object> result = new ExtendedList<object>();
            if (psheader == null || psheader.empty())
            {
                return result;
            }
            foreach (IntermediateFormatHeader header in psheader._subheaders)
            {
                if (header.type == header_type.static_content)
                {
                    result.push_back(header.flowName);
                }
            }
            return result;
        }
        public static ExtendedList<object> getStaticContentHeaders(IntermediateFormatHeader psheader)
        {
            ExtendedList<object> result = new ExtendedList<object>();
            if (psheader == null || psheader.empty())
            {
                return result;
            }
            foreach (IntermediateFormatHeader header in psheader._subheaders)
            {
                if (header.type == header_type.static_content)
                {
                    result.push_back(header);
                }
            }
            return result;
        }

        /// <summary>
        /// Matches both flow and static-content subheaders by flow name and returns the first in
        /// subheader order. Returns null when none matches or when flowName is null.
        /// </summary>
        public static IntermediateFormatHeader getChildFlowHeader(IntermediateFormatHeader psheader, String flowName)
        {
            if (psheader == null || psheader._subheaders == null)
            {
                return null;
            }
            foreach (IntermediateFormatHeader header in psheader._subheaders)
            {
                if (header.type == header_type.static_content || header.type == header_type.flow)
                {
                    if (header.flowName != null && header.flowName.Equals(flowName))
                    {
                        return header;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// First direct subheader of the required type, or null when there is none or the header
        /// has no subheaders.
        /// </summary>
        private static IntermediateFormatHeader getChildSpecifiedHeader(IntermediateFormatHeader psheader, header_type required)
        {
            if (psheader == null || ExtendedList<object>.empty(psheader._subheaders))
            {
                return null;
            }
            foreach (IntermediateFormatHeader header in psheader._subheaders)
            {
                if (header.type == required)
                {
                    return header;
                }
            }
            return null;
        }

        public static IntermediateFormatHeader getChildFolioPrefixHeader(IntermediateFormatHeader psheader)
        {
            return getChildSpecifiedHeader(psheader, header_type.folio_prefix);
        }
        public static IntermediateFormatHeader getChildFolioSuffixHeader(IntermediateFormatHeader psheader)
        {
            return getChildSpecifiedHeader(psheader, header_type.folio_suffix);
        }
        /// <summary>
        /// Looks only at static-content subheaders whose flow name is the footnote-separator region
        /// name.
        /// </summary>
        public static IntermediateFormatHeader getFootnoteSeparatorHeader(IntermediateFormatHeader psheader)
        {
            if (psheader == null || psheader._subheaders == null)
            {
                return null;
            }
            foreach (IntermediateFormatHeader header in psheader._subheaders)
            {
                if (header.type == header_type.static_content)
                {
                    if (RegionNames.XSL_FOOTNOTE_SEPARATOR.Equals(header.flowName))
                    {
                        return header;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Expects a qualified name such as prefix:marker. An unprefixed name fails the suffix
        /// test, because each suffix starts with a colon. The prefix must also be an FO prefix
        /// according to the rendering context.
        /// </summary>
        private bool getIsElementWeCache(RenderingContext rc, XMLContext context, String localname)
        {
            if (localname == null)
            {
                return false;
            }
            if (!localname.EndsWith(":static-content") && !localname.EndsWith(":marker") && !localname.EndsWith(":title"))
            {
                return false;
            }
            String prefix = XMLHelper.getPrefix(localname);
            if (rc.prefixIsFO(prefix))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records each xmlns:prefix declaration in _nsPrefixToURI and keeps the first URI seen for
        /// a prefix: after xmlns:a="u1" and later xmlns:a="u2", a still resolves to u1. Default
        /// xmlns declarations are left to the namespace stacks.
        /// </summary>
        private void discoverNewNamespaces(ExtendedMap<string, string> attrs)
        {
            if (attrs == null || attrs.empty())
            {
                return;
            }
            int XMLNSLENGTH = StringHelper.length("xmlns");
            foreach (KeyValuePair<String, String> kvp in attrs)
            {
                String attrName = kvp.Key;
                if (attrName.StartsWith("xmlns:"))
                {
                    if (attrName.Length > XMLNSLENGTH)
                    {
                        String prefix = XMLHelper.removePrefix(attrName);
                        if (!_nsPrefixToURI.ContainsKey(prefix))
                        {
                            String uri = kvp.Value;
                            _nsPrefixToURI.Add(prefix, uri);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Document-wide lookup; returns null for an undeclared prefix.
        /// </summary>
        public String getURIForNamespacePrefix(string prefix)
        {
            if (_nsPrefixToURI != null)
            {
                if (_nsPrefixToURI.ContainsKey(prefix))
                {
                    return _nsPrefixToURI[prefix];
                }
            }
            return null;
        }
        /// <summary>
        /// Resolves an element's namespace. Without a prefix, the element's own xmlns attribute
        /// wins, otherwise the inherited default on top of _namespace_default_stack is used. With a
        /// prefix, the document-wide binding is used; the prefix xmlns and undeclared prefixes give
        /// null, which writeElementToTempFile records as index -1.
        /// </summary>
        private String findCurrentNamespaceURI(string prefix, ExtendedMap<string, string> attrs)
        {
            String result = null;
            if (prefix == null || prefix.Length == 0)
            {
                if (attrs.ContainsKey("xmlns"))
                {
                    result = attrs.get("xmlns");
                }
                else
                {
                    result = _namespace_default_stack.Peek();
                }
            }
            else
            {
                if ("xmlns".Equals(prefix))
                {
                }
                else if (_nsPrefixToURI.ContainsKey(prefix))
                {
                    result = _nsPrefixToURI.getString(prefix);
                }
            }//end else there was a prefix specified
            return result;
        }

        /// <summary>
        /// Copies every attribute into the shared scratch map, which the next call clears, so the
        /// result must be used before the next element. MoveToNextAttribute leaves the reader on an
        /// attribute, which is why addXMLNode reads the element's name, prefix and IsEmptyElement
        /// first.
        /// </summary>
        public ExtendedMap<string, string> getAttributes(XmlReader reader)
        {
            _tmpHashTable.Clear();
            if (reader.HasAttributes)
            {
                while (reader.MoveToNextAttribute())
                {
                    _tmpHashTable.Add(reader.Name, reader.Value);
                }
            }
            return _tmpHashTable;
        }
        /// <summary>
        /// Adds the page-sequence headers found under a page-sequence-wrapper, in subheader order,
        /// descending into nested wrappers; other header types are skipped.
        /// </summary>
        private void recursivelyGetSubHeaders(ExtendedList<object> destination, IntermediateFormatHeader header)
        {
            if (header == null || !header.type.Equals(header_type.page_sequence_wrapper) || header.empty())
            {
                return;
            }
            foreach (IntermediateFormatHeader h in header._subheaders)
            {
                if (h.type.Equals(header_type.page_sequence))
                {
                    destination.push_back(h);
                }
                else if (h.type.Equals(header_type.page_sequence_wrapper))
                {
                    recursivelyGetSubHeaders(destination, h);
                }
            }

        }
        /// <summary>
        /// Page-sequence headers in document order with wrappers flattened away. The list is built
        /// on first use and then reused, but it is rebuilt on each call while it is empty.
        /// </summary>
        private ExtendedList<object> _psheadersFlattened;
        /// <summary>
        /// Returns the initial page number of the page-sequence that follows target in document
        /// order, or "auto" when target is last or not in the list. For example, with flattened
        /// sequences A, B and C, target A gives B's value and target C gives "auto". target is
        /// matched by reference.
        /// </summary>
        public string getNextPageSequenceInitialPageNumber(IntermediateFormatHeader target)
        {
            if (m_headers == null)
            {
                return "auto";
            }
            if (_psheadersFlattened == null || _psheadersFlattened.empty())
            {
                _psheadersFlattened = new ExtendedList<object>();
                foreach (IntermediateFormatHeader h in m_headers)
                {
                    if (h.type.Equals(header_type.page_sequence))
                    {
                        _psheadersFlattened.push_back(h);
                    }
                    else if (h.type.Equals(header_type.page_sequence_wrapper))
                    {
                        if (!h.empty())
                        {
                            recursivelyGetSubHeaders(_psheadersFlattened, h);
                        }
                    }
                }
            }
            bool found = false;
            foreach (IntermediateFormatHeader header in _psheadersFlattened)
            {
                if (header == target)
                {
                    found = true;
                }
                else if (found)
                {
                    if (header_type.page_sequence.Equals(header.type))
                    {
                        return header.initialPageNumber;
                    }
                }
            }
            return "auto";
        }
        /// <summary>
        /// Only FO and Ibex elements take part. It first enforces the unique-element rule. For an
        /// element with a header processor, it builds a header, records page-sequence and flow
        /// bookkeeping, and stores the writer's current position as the byte offset. The processor
        /// then attaches the header, which is pushed as the new innermost header. Elements without
        /// a processor get no header and no push.
        /// </summary>
        private void updateHeadersPush(RenderingContext rc, String uri, String name, ExtendedMap<string, string> attributes, int lineNumber)
        {
            if (!getIsFONamespace(uri) && !getIsIbexNamespace(uri))
            {
                return;
            }
            if (_unique_element_names.ContainsKey(name))
            {
                if (_uniqueElementsFound.ContainsKey(name))
                {
                    // A second occurrence in this instance fails the whole conversion.
                    throw new IbexException("The element \"" + name + "\" appears more than once");
                }
                _uniqueElementsFound.setString(name, name);
            }
            HeaderProcessor applicableHeaderProcessor = (HeaderProcessor)_header_element_processors_by_name.getObject(name);
            if (applicableHeaderProcessor == null)
            {
                return;
            }
            IntermediateFormatHeader result = new IntermediateFormatHeader();
            assignHeaderType(result, name, attributes);
            if (result.type == header_type.page_sequence)
            {
                // From here until the next page-sequence starts, ids are recorded against this
                // counter.
                _last_page_sequence_header_id = result.counter;
            }
            if (result.type == header_type.flow || result.type == header_type.static_content)
            {
                _all_flow_and_content_headers.push_back(result);
            }
            // This runs before the start record is written, so the offset is where this element's
            // record begins.
            result.byte_offset = _intemediate_format_writer.getCurrentPosition();
            result.lineNumber = lineNumber;
            if (applicableHeaderProcessor != null)
            {
                applicableHeaderProcessor.updateHeaderStack(result, _header_stack, m_headers);
            }
            else
            {
                rc.diagnostic("updateHeadersPush: applicableHeaderProcessor is null");
                m_headers.push_back(result);
            }
            // Pushed for every header and matched by the pop in updateHeadersPop when the same
            // element closes.
            _header_stack.Push(result);
        }
        public ExtendedList<object> getAllFlowAndStaticContentHeaders()
        {
            return _all_flow_and_content_headers;
        }
        /// <summary>
        /// Asks the processors in list order; the first that returns true has set the type. Throws
        /// IbexException when no processor accepts the name.
        /// </summary>
        private void assignHeaderType(IntermediateFormatHeader header, String name, ExtendedMap<string, string> attributes)
        {
            foreach (HeaderProcessor processor in _header_processors)
            {
                if (processor.assignHeaderType(header, name, attributes))
                {
                    return;
                }
            }
            throw new IbexException("unable to assign header type for \"" + name + "\"");
        }

        public string getTempFileFullPath()
        {
            return _temp_file_name;
        }
        /// <summary>
        /// Takes a file name from the context's temporary file manager. If there is no manager, or
        /// it gives null, a DefaultTemporaryFileManager supplies one. The writer is then created on
        /// that file.
        /// </summary>
        public void initialiseTempFile(RenderingContext rc)
        {
            _temp_file_name = null;
            ITemporaryFileManager fileManagerImplementation = rc.getTemporaryFileManager();
            if (fileManagerImplementation != null)
            {
                _temp_file_name = fileManagerImplementation.getFileName();
            }
            if (_temp_file_name == null)
            {
                fileManagerImplementation = new DefaultTemporaryFileManager(); //have to make sure we don't use the same file as code could be run in parallel : )
                _temp_file_name = fileManagerImplementation.getFileName();
            }
            _intemediate_format_writer = new IntermediateFormatWriter(_temp_file_name);
        }

        /// <summary>
        /// Best effort: a failure to close the writer is ignored. Then the open iterators are
        /// closed and the file is deleted, with any exception in that second part ignored too.
        /// </summary>
        public void deleteTempFile()
        {
            try
            {
                if (_intemediate_format_writer != null)
                {
                    _intemediate_format_writer.close();
                }
            }
            catch
            {

            }
            try
            {
                // Loops over a copy so the loop is not disturbed if closing an iterator removes it
                // through removeClosedIterator.
                ExtendedList<object> to_delete = new ExtendedList<object>(_open_iterators);
                foreach (IFIterator itr in to_delete)
                {
                    itr.close();
                }
                IOHelper.deleteFile(_temp_file_name);
            }
            catch (Exception)
            {


            }
        }
        public void addOpenIterator(IFIterator itr)
        {
            _open_iterators.push_back(itr);
        }
        public void removeClosedIterator(IFIterator itr)
        {
            _open_iterators.remove(itr);
        }
        /// <summary>
        /// Returns the live map, not a copy.
        /// </summary>
        public ExtendedMap<string, long> getIdToPageSequenceHeaderNumberMap()
        {
            return _idToContainingPageSequenceMap;
        }
        /// <summary>
        /// Linear search of the flattened page-sequence list for the header whose counter equals
        /// the given value; null if none. Shares the cached list with
        /// getNextPageSequenceInitialPageNumber.
        /// </summary>
        private IntermediateFormatHeader getHeaderForCounter(long counter)
        {
            if (m_headers == null)
            {
                return null;
            }
            if (_psheadersFlattened == null || _psheadersFlattened.empty())
            {
                _psheadersFlattened = new ExtendedList<object>();
                foreach (IntermediateFormatHeader h in m_headers)
                {
                    if (h.type.Equals(header_type.page_sequence))
                    {
                        _psheadersFlattened.push_back(h);
                    }
                    else if (h.type.Equals(header_type.page_sequence_wrapper))
                    {
                        if (!h.empty())
                        {
                            recursivelyGetSubHeaders(_psheadersFlattened, h);
                        }
                    }
                }
            }
            foreach (IntermediateFormatHeader header in _psheadersFlattened)
            {
                if (header.counter == counter)
                {
                    return header;
                }
            }
            return null;
        }
        /// <summary>
        /// Two steps: the id maps to the counter stored by writeElementToTempFile, then the counter
        /// maps to a header. Returns null when the id never appeared.
        /// </summary>
        public IntermediateFormatHeader getPageSequenceHeaderForRefId(String ref_id)
        {
            if (!_idToContainingPageSequenceMap.ContainsKey(ref_id))
            {
                return null;
            }
            long pssid = _idToContainingPageSequenceMap[ref_id];
            IntermediateFormatHeader result = getHeaderForCounter(pssid);
            return result;
        }
        /// <summary>
        /// Only top-level headers are compared, so a page-sequence nested in a wrapper is not found
        /// by offset here.
        /// </summary>
        public IntermediateFormatHeader getPageSeqHeaderWithOffset(long byte_offset)
        {
            foreach (IntermediateFormatHeader header in m_headers)
            {
                if (header.byte_offset == byte_offset)
                {
                    return header;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles one reader node. Every element start pushes one entry on each namespace stack
        /// and every end pops one, keeping both in step with _element_name_stack.
        /// </summary>
        public void addXMLNode(RenderingContext rc, System.Xml.XmlReader reader, int line_number, int line_position)
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    // Read before getAttributes, which moves the reader onto the attributes.
                    String localName = reader.LocalName;
                    String prefix = reader.Prefix;
                    bool is_empty = reader.IsEmptyElement;
                    ExtendedMap<string, string> attributes = getAttributes(reader);
                    // Prefix bindings are recorded before resolving, so a prefix declared on this
                    // element applies to the element itself.
                    discoverNewNamespaces(attributes);
                    String uri = findCurrentNamespaceURI(prefix, attributes);
                    bool uri_has_changed = false;
                    if (!ExtendedMap<string, string>.empty(attributes))
                    {
                        if (attributes.ContainsKey("xmlns"))
                        {
                            String tmp = attributes["xmlns"];
                            _namespace_default_stack.Push(tmp);
                            uri_has_changed = true;
                        }
                    }
                    // Without its own xmlns, the element repeats the inherited default, so the pop
                    // at its end leaves the parent's value in place.
                    if (!uri_has_changed)
                    {
                        if (_namespace_default_stack.size() > 0)
                        {
                            _namespace_default_stack.Push(_namespace_default_stack.Peek());
                        }
                    }
                    _namespace_current_stack.Push(uri);
                    writeElementToTempFile(rc, uri, prefix, localName, attributes, line_number, line_position);
                    // Matches the local name in any namespace.
                    if ("custom-counter" == localName || "custom-counter-max" == localName)
                    {
                        rc.setCustomNumbersUsed(true);
                    }
                    // An empty element such as <a/> yields no EndElement node from XmlReader, so
                    // the end record and stack pops happen right here.
                    if (is_empty)
                    {
                        writeEndOfElementToTempFile(rc, line_number, "empty element");
                        _namespace_default_stack.Pop();
                        _namespace_current_stack.Pop();
                    }
                    break;
                case XmlNodeType.EndElement:
                    writeEndOfElementToTempFile(rc, line_number, "XmlNodeType.EndElement");
                    _namespace_default_stack.Pop();
                    _namespace_current_stack.Pop();
                    break;
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    // Only the innermost element's resolved URI counts; the flag is used only for
                    // logging dropped text.
                    bool is_in_fo_namespace = _namespace_current_stack.size() > 0 && _namespace_current_stack.Peek() == Namespaces.FO;
                    characters(rc, reader.Value, line_number, is_in_fo_namespace);
                    break;
                // No record is written for comments or the XML declaration; node types not listed
                // also fall to default and write nothing.
                case XmlNodeType.Comment:
                case XmlNodeType.XmlDeclaration:
                    break;
                case XmlNodeType.EntityReference:
                    // After ResolveEntity, the reader returns the entity's content as ordinary
                    // nodes, followed by an EndEntity node that is ignored; an entity named
                    // document is not expanded.
                    if (!"document".Equals(reader.Name))
                    {
                        //if entity not found, something weird is going on and we don't want to make it worse 
                        reader.ResolveEntity();
                    }
                    break;
                case XmlNodeType.EndEntity:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reverses the index written in start records: -1 and any out-of-range index give null;
        /// otherwise it returns the URI stored at that position when it was first seen.
        /// </summary>
        public String getNamespaceURI(int namespace_index)
        {
            if (namespace_index == -1)
            {
                return null;//essential this survives ! ...element names use this and can be legitimately without namespace
            }
            if (namespace_index >= 0 && namespace_index < _index_to_uri_list.size())
            {
                return (string)_index_to_uri_list.getAt(namespace_index);
            }
            return null;//better to use what there is than to be pedantic
        }

        /// <summary>
        /// Stays 0 unless a progress callback was set while writing.
        /// </summary>
        public int getCountOfBlockElementsInPageSequences()
        {
            return _block_elements_in_page_sequences_count;

        }

        /// <summary>
        /// Same pattern as the other optional iterators: returns null when there is no top-level
        /// attach header.
        /// </summary>
        public IFIterator getAttachIterator()
        {
            IntermediateFormatHeader header = getFirstHeader(header_type.attach);
            if (header != null)
            {
                IFIterator result = new AttachIterator(this, header.byte_offset, _temp_file_name);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns the live map of document-wide prefix bindings.
        /// </summary>
        public ExtendedMap<string, string> getNamespacePrefixToURIMap()
        {
            return _nsPrefixToURI;
        }
    }
}
