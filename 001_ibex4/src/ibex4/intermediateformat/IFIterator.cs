/*
 * Reads a binary intermediate-format file back as a stream of start-element, characters and
 * end-element events, in the manner of a pull XML reader. The constructor opens an
 * IntermediateFormatReader on the temp file, seeks to the given offset and registers the iterator
 * with IntermediateFormat; close undoes both. Each read consumes one marker int and the fields
 * after it, then updates the state the getters return. End markers carry no name, so three
 * parallel stacks remember the name, namespace and prefix of each open element. The endOfIterator
 * hook lets a subclass stop at a chosen end tag.
 */
using System;

namespace ibex4.intermediateformat
{
    using ibex4.constants;
    using ibex4.collections;
    using ibex4.io;

    /// <summary>
    /// Replacement iterator class based on the internal Intermediate format of IBEX-FOP.
    /// </summary>
    class IFIterator
    {
        /// <summary>
        /// Marker ints that open each record. A start record carries line, position, sequence
        /// number, namespace index and prefix, then an element id (1) or a name string (5), then
        /// attribute records (4 by field number, 6 by name) ended by 7. Marker 2 closes the
        /// innermost element, 3 and 8 carry a text string, and 41 ends the stream.
        /// </summary>
        private const int QUAL_START_ELEMENT_MARKER = 1;
        private const int QUAL_END_ELEMENT_MARKER = 2;
        private const int QUALIFIED_CHARACTERS_MARKER = 3;
        private const int FILIPPED_ATTRIBUTE = 4;
        private const int QUALIFIED_START_ELEMENT_MARKER = 5;
        private const int QUALIFIED_ATTRIBUTE = 6;
        private const int END_ATTRIBUTES_MARKER = 7;
        private const int UNQUALIFIED_CHARACTERS_MARKER = 8;
        private const int END_SERIALIZING_MARKER = 41;

        IntermediateFormat _intermediateformat;
        /// <summary>
        /// Once set, read returns false at once until setFinished(false) clears it.
        /// </summary>
        bool _finished = false;
        IntermediateFormatReader _intermediate_format_reader;
        String _name;
        /// <summary>
        /// Created on the first attribute and then reused. Each start element clears it.
        /// </summary>
        ExtendedMap<string, string> m_attributes;
        String _characters;
        /// <summary>
        /// Byte position of the latest start element's marker; characters and end events leave it
        /// unchanged.
        /// </summary>
        long _offsetOfCurrentElement;
        ibex4.constants.node_type _type;


        int _ibex_sequence_no;
        char[] _readStringBuffer = new char[128];
        string _prefix;
        string _namespace_uri;
        /// <summary>
        /// Kept in step: each start element pushes onto all three stacks, and each end element pops
        /// all three.
        /// </summary>
        StringStack _stack_element_names = new StringStack();
        StringStack _stack_namespace_uri = new StringStack();
        StringStack _stack_prefix = new StringStack();
        int _line_no;
        int _line_position;


        /// <summary>
        /// The offset must point at a record marker, because read interprets the first int there as
        /// one.
        /// </summary>
        public IFIterator(IntermediateFormat inter, long offset, string temp_file_name)
        {
            _intermediateformat = inter;
            _intermediate_format_reader = new IntermediateFormatReader(temp_file_name);
            _intermediate_format_reader.seekFromBeginning(offset);
            inter.addOpenIterator(this);


        }

        public void close()
        {
            if (_intermediate_format_reader != null)
            {
                _intermediate_format_reader.close();
                _intermediate_format_reader = null;
            }
            _intermediateformat.removeClosedIterator(this);
        }

        public ibex4.constants.node_type getType()
        {
            return _type;
        }

        public Int32 getSequenceNumber()
        {
            return _ibex_sequence_no;
        }

        public String getName()
        {
            return _name;
        }

        public String getPrefix()
        {
            return _prefix;
        }

        public Int32 getLineNumber()
        {
            return _line_no;
        }

        public Int32 getLinePosition()
        {
            return _line_position;
        }

        public String getNamespaceURI()
        {
            return _namespace_uri;
        }

        /// <summary>
        /// Get attribute by id, e.g. constants.Id.ID
        /// </summary>
        /// <param name="id">the attribute id</param>
        /// <returns>value for the attribute name (like "id") or null if not present</returns>
        public string getAttribute(Int16 id)
        {
            // Before any attribute has been read there is no map, so every lookup returns null.
            if (m_attributes == null)
            {
                return null;
            }

            // The numeric id becomes a name through Ids.names, so a result is found only when that
            // entry matches a name stored in the map.
            string name = ibex4.constants.Ids.names[id];
            string value = m_attributes.get(name);
            return value;
        }

        private void readAttributes()
        {
            // Clearing keeps the same map instance, so an element without attributes yields an
            // empty map, not null.
            if (m_attributes != null)
            {
                m_attributes.Clear();
            }

            string att_name = "";
            string att_value = "";
            while (true)
            {
                int marker = _intermediate_format_reader.readInt();
                switch (marker)
                {
                    // The field number is mapped to a name by IntermediateFormat.getAttributeName;
                    // the value is stored as a string.
                    case FILIPPED_ATTRIBUTE:
                        int field_no = _intermediate_format_reader.readInt();
                        att_name = IntermediateFormat.getAttributeName(field_no);
                        att_value = _intermediate_format_reader.readString();
                        if (m_attributes == null)
                        {
                            m_attributes = new ExtendedMap<string,string>();
                        }
                        m_attributes.Add(att_name, att_value);
                        break;

                    case QUALIFIED_ATTRIBUTE:
                        att_name = _intermediate_format_reader.readString();
                        att_value = _intermediate_format_reader.readString();
                        if (m_attributes == null)
                        {
                            m_attributes = new ExtendedMap<string,string>();
                        }
                        m_attributes.Add(att_name, att_value);
                        break;

                    case END_ATTRIBUTES_MARKER:
                        return;
                    // Any marker other than 4, 6 or 7 inside an attribute list aborts with
                    // System.Exception.
                    default:
                        throw new System.Exception("failed to read attribute from XML - no support for marker type " + marker);
                }
            }
        }

        public long getOffsetOfCurrentElement()
        {
            return _offsetOfCurrentElement;
        }


        public void setFinished(bool arg)
        {
            _finished = arg;
        }


        /// <summary>
        /// Returns true for each start, characters or end event. It returns false on the
        /// end-of-stream marker, when endOfIterator asks to stop, or when already finished.
        /// </summary>
        public Boolean  read()
        {
            if (_finished)
            {
                return false;
            }

            // first get the byte position in the file
            long currentByte = _intermediate_format_reader.getCurrentPosition();

            // read in the marker
            int qualified_start_element_marker = _intermediate_format_reader.readInt();
            int item_uri = 0;
            // currentByte was taken before the marker was read, so _offsetOfCurrentElement points
            // at the start of the record.
            switch (qualified_start_element_marker)
            {
                // start tag with element id
                case QUAL_START_ELEMENT_MARKER:
                    _offsetOfCurrentElement = currentByte;
                    _type = ibex4.constants.node_type.start_element;

                    // Line, position and sequence number appear only in start records, so after
                    // other events the getters still report the last start element.
                    _line_no = _intermediate_format_reader.readInt();
                    _line_position = _intermediate_format_reader.readInt();
                    _ibex_sequence_no = _intermediate_format_reader.readInt();

                    item_uri = _intermediate_format_reader.readInt();
                    // The namespace is stored as an index and resolved through the
                    // IntermediateFormat instance.
                    _namespace_uri = _intermediateformat.getNamespaceURI(item_uri);
                    _prefix = _intermediate_format_reader.readString();

                    Int32 id = _intermediate_format_reader.readInt();
                    _name = IntermediateFormat.getElementName(id);
                    // just for closing
                    _stack_element_names.Push(_name);
                    _stack_namespace_uri.Push(_namespace_uri);
                    _stack_prefix.Push(_prefix);

                    readAttributes();
                    break;

                // start tag with element name
                case QUALIFIED_START_ELEMENT_MARKER:
                    _offsetOfCurrentElement = currentByte;
                    _type = ibex4.constants.node_type.start_element;

                    _line_no = _intermediate_format_reader.readInt();
                    _line_position = _intermediate_format_reader.readInt();
                    _ibex_sequence_no = _intermediate_format_reader.readInt();

                    item_uri = _intermediate_format_reader.readInt();
                    _namespace_uri = _intermediateformat.getNamespaceURI(item_uri);
                    _prefix = _intermediate_format_reader.readString();

                    /* store the last element name */
                    _name = _intermediate_format_reader.readString();
                    // just for closing
                    _stack_element_names.Push(_name);
                    _stack_namespace_uri.Push(_namespace_uri);
                    _stack_prefix.Push(_prefix);

                    readAttributes();
                    break;

                // qualified name end tag
                case QUAL_END_ELEMENT_MARKER:
                    {
                        // End markers carry no name, so the innermost element's name, namespace
                        // and prefix are restored from the stacks before deciding whether to stop.
                        _type = ibex4.constants.node_type.end_element;
                        if (_stack_element_names.size() > 0)
                        {
                            _name = (String)_stack_element_names.Peek();
                            _namespace_uri = (String)_stack_namespace_uri.Peek();
                            _prefix = (String)_stack_prefix.Peek();

                            // When the hook says this is the end tag to stop at, the stacks are
                            // not popped, and _finished makes later reads return false.
                            if (endOfIterator(_intermediateformat, _namespace_uri, _name))
                            {
                                _finished = true;
                                return false;
                            }
                        }
                        _stack_element_names.Pop();
                        _stack_namespace_uri.Pop();
                        _stack_prefix.Pop();
                    }
                    break;
                case END_SERIALIZING_MARKER:
                    _finished = true;
                    return false;

                // Text events update only _characters and _type; name, namespace, prefix and
                // attributes still describe the last element.
                case QUALIFIED_CHARACTERS_MARKER:
                    _characters = _intermediate_format_reader.readString();
                    _type = ibex4.constants.node_type.characters;
                    return true;

                case UNQUALIFIED_CHARACTERS_MARKER:
                    _characters = _intermediate_format_reader.readString();
                    _type = ibex4.constants.node_type.characters;
                    return true;

                default:
                    throw new System.Exception("failed to read element from XML - no support for marker type " + qualified_start_element_marker);
            }
            return true;
        }

        /// <summary>
        /// The base version never stops early; a subclass overrides it to end iteration at a given
        /// end element.
        /// </summary>
        protected virtual Boolean endOfIterator(IntermediateFormat inter, string namespace_uri, string element_name)
        {
            return false;
        }

        public string getCharacters()
        {
            return _characters;
        }

        /// <summary>
        /// Returns the field itself, which the next start element clears and refills. During
        /// characters and end events it still holds the last start element's attributes.
        /// </summary>
        public ExtendedMap<string,string> getAttributes()
        {
            return m_attributes;
        }

        /// <summary>
        /// Expects the current event to be a start element and reads up to its matching end tag. It
        /// counts only events with the same name and namespace.
        /// </summary>
        public void skipRestOfCurrentElement()
        {
            string name = _name;
            string namespace_uri = _namespace_uri;
            // Example: at <block> with content <block>x</block></block>, the inner start raises
            // depth to 2, the inner end lowers it to 1, and the outer end lowers it to 0 and ends
            // the loop.
            long depth = 1;
            while( depth > 0 )
            {
                if(!read())
                {
                    // Running out of events, or the hook stopping the iterator, ends the skip
                    // early without error.
                    return;
                }                
                // A null namespace matches any namespace. If the current name is null, no event
                // matches and reading continues until read returns false.
                if(name != null && name.Equals(_name)
                   && (namespace_uri == null || namespace_uri.Equals(_namespace_uri)))
                {
                    if(_type == ibex4.constants.node_type.start_element)
                    {
                        depth ++;
                    }
                    if(_type == ibex4.constants.node_type.end_element)
                    {
                        depth --;
                    }
                }
            }
        }
    }
}
