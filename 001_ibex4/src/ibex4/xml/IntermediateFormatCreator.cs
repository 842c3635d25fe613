/*
 * Reads an XML document stream node by node and passes each node, apart from comments and the XML
 * declaration, into the rendering context's intermediate format together with its line and column.
 * It then finalises the intermediate format and closes the input stream. A MemoryStream that has
 * already been read is rewound before a new reader is created.
 */
using ibex4.exceptions;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using System;
using System.IO;
using System.Runtime;
using System.Xml;

namespace ibex4.xml
{
    ///<summary>
    /// IntermediateFormatCreator - reads in the XML that requires
    /// processing and creates a more compact, usable
    /// intermediate format
    ///</summary>

    internal class IntermediateFormatCreator
    {
        private const int CHECK_TREE_SIZE_AFTER_INITIAL_VALUE = 100;
        private const int CHECK_TREE_SIZE_INCREMENTAL_VALUE = 100;
        private const int REQUIRED_NODES_TO_RENDER = 200;


        private Stream _document_stream;

        private XmlReader _fo_xml_reader;

        private FODocument_Implementation _document;


        /// <summary>
        /// The stream is closed by this class once reading finishes normally.
        /// </summary>
        public IntermediateFormatCreator(FODocument_Implementation document, Stream documentStream)
        {
            _document = document;
            _document_stream = documentStream;
        }


        private void closeInputStreams()
        {
            if (_document_stream != null)
            {
                _document_stream.Close();
            }
        }


        /// <summary>
        /// A MemoryStream is rewound to zero, while other non-zero positions are only logged. The
        /// reader then parses DTDs, expands entities, skips validation and has no resolver, so
        /// external resources are not fetched.
        /// </summary>
        private XmlReader makeNewReader(DocumentBase doc)
        {
            XmlReader _result = null;

            try
            {
                // Reading Position can throw on non-seekable streams; the empty catch lets reader
                // creation go ahead regardless.
                if (_document_stream.Position != 0)
                {
                    if (_document_stream is System.IO.MemoryStream)
                    {
                        var memoryStream = (MemoryStream)_document_stream;
                        memoryStream.Position = 0;
                    }
                    else
                    {
                        Logger.getLogger().warning("XML stream position at start of processing is not zero");
                    }
                }
            }
            catch (Exception)
            {

            }

            var tr = new XmlTextReader(_document_stream);
            const bool supportNamespaces = true;
            tr.Normalization = supportNamespaces;
            tr.DtdProcessing = DtdProcessing.Parse;
            tr.XmlResolver = null;

            var reader = new XmlValidatingReader(tr);
            reader.Namespaces = supportNamespaces;
            reader.EntityHandling = EntityHandling.ExpandEntities;
            reader.ValidationType = ValidationType.None;
            reader.XmlResolver = null;
            _result = reader;

            return _result;
        }

        /// <summary>
        /// Opens a fresh reader, prepares the intermediate format's temp file, adds each kept node
        /// in document order and finalises once at the end.
        /// </summary>
        public void readXMLIntoIntermediateForm(RenderingContext rc)
        {
            _fo_xml_reader = makeNewReader(_document);

            var ctx = new XMLContext();
            ctx.document = _document;
            ctx.assembler = rc.getAssembler();
            var srcTree = rc.getIntermediateFormat();
            // The temp file has to be initialised before the first node is added.
            srcTree.initialiseTempFile(rc);
            int countOfDomNodes = 0;
            try
            {
                // Line and column numbers come from the reader through IXmlLineInfo and are stored
                // with each node.
                IXmlLineInfo li = (IXmlLineInfo)_fo_xml_reader;

                while (_fo_xml_reader.Read())
                {
                    var nt = _fo_xml_reader.NodeType;
                    if (nt != XmlNodeType.Comment && nt != XmlNodeType.XmlDeclaration)
                    {
                        srcTree.addXMLNode(rc, _fo_xml_reader, li.LineNumber, li.LinePosition); countOfDomNodes++;
                    }
                }
                srcTree.finialise();
            }
            catch (XmlException ex)
            {
                // XML errors are logged and rethrown, so on that path the input stream is not
                // closed here.
                Logger.getLogger().severe("XML Exception " + ex.Message);
                throw ex;
            }

            closeInputStreams();
        }
    }
}
