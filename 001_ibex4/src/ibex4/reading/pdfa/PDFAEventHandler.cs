/*
 * Handles the pdfa element. OnStart creates a PDFANode and uses readMetadata to capture the
 * element's content as XML text, which it stores on the node. It then skips the main iterator past
 * the element, registers and pushes the node, and fills the context's PDFAInfo from the element's
 * attributes. readMetadata replays the stored events from the element's offset through a separate
 * PDFAIterator, rewriting start tags, text (escaped by escapeAmpersands) and end tags. Any
 * exception while filling PDFAInfo is logged and turns PDF/A output off, but the node stays
 * pushed; OnEnd pops it only while it is on top of the context.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.xml;
using System;
using System.Collections.Generic;
using System.Text;

namespace ibex4.reading.pdfa
{
    class PDFAEventHandler : XMLEventHandler
    {
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            PDFANode node = new PDFANode(rc);

            node.createProperties(evnt.context, evnt.attrs);


            IntermediateFormat iform = rc.getIntermediateFormat();

            // need to create a new PDFAIterator that reads from current iterator offset to the end of the
            // current element. 
            long mark = evnt.context.current_itr.getOffsetOfCurrentElement();

            // reads all events from offset to start/end tag of fo:pdfa. This will render the
            // string presentation for each event.
            string metadata = readMetadata(iform, mark);

            // set this for later use when adding metadata to the PDF file. 
            node.setMetadata(metadata);

            // skipping reads on with the iterator, which reuses its attribute map: keep a copy of this element's attributes
            evnt.attrs = new ExtendedMap<string, string>(evnt.attrs);
            evnt.context.current_itr.skipRestOfCurrentElement();

            // we need access to the node in later events
            rc.setPDFANode(node);

            evnt.context.push(node);

            try
            {
                PDFAInfo pdfAInfo = rc.getPDFAInfo();

                // Reads from the copied attribute map; when the attribute is missing the field
                // stays null, and the path handling below is skipped.
                pdfAInfo.color_profile_file_name = evnt.attrs.get("color-profile-file-name");

                // check to see if specified color profile exists

                ExtendedList<Object> baseUri = rc.getDocument().getBaseUri_XML();
                string firstBaseUri = null;
                // Only the first base URI entry is used; with no entries firstBaseUri stays null.
                if (baseUri != null && baseUri.size() > 0)
                {
                    firstBaseUri = (string) baseUri.first();
                }

                string fileStart = "file:///";
                int startPos = fileStart.Length;

                if (firstBaseUri != null && firstBaseUri.StartsWith(fileStart))
                {
                    firstBaseUri = firstBaseUri.Substring(startPos, firstBaseUri.Length - startPos);
                }

                if(!StringHelper.empty(pdfAInfo.color_profile_file_name))
                {
                    // A name not found as given is joined to the base: profile.icc with base
                    // c:/docs becomes c:/docs/profile.icc, and with a null base it becomes
                    // /profile.icc, since C# concatenates null as empty text. The joined path is
                    // stored without a second existence check.
                    if (!IOHelper.FileExists(pdfAInfo.color_profile_file_name))
                    {
                        // add path
                        pdfAInfo.color_profile_file_name = firstBaseUri + "/" + pdfAInfo.color_profile_file_name;
                    }
                }

                eDocumentColorSpace colorSpace = rc.getDocumentColorSpace();


                string registryName = evnt.attrs.get("registry-name");

                // Null and empty values both fall back to the default, which is logged at info
                // level.
                if (registryName == null || registryName.Length == 0)
                {
                    registryName = "http://www.color.org";
                    Logger.getLogger().info("defaulting pdf/a registry name to " + registryName);
                }
                pdfAInfo.registryName = registryName;

                // ok, all remaining settings are optional, but there must be values
                string info = evnt.attrs.get("info");
                // info, output-condition-identifier and output-condition follow the same
                // null-or-empty rule, defaulting to none, Custom and Not specified without
                // logging.
                if (info == null || info.Length == 0)
                {
                    info = "none";
                }
                pdfAInfo.info = info;

                string outputConditionIdentifier = evnt.attrs.get("output-condition-identifier");
                if (outputConditionIdentifier == null || outputConditionIdentifier.Length == 0)
                {
                    outputConditionIdentifier = "Custom";
                }
                pdfAInfo.outputConditionIdentifier = outputConditionIdentifier;

                string outputCondition = evnt.attrs.get("output-condition");
                if (outputCondition == null || outputCondition.Length == 0)
                {
                    outputCondition = "Not specified";
                }
                pdfAInfo.outputCondition = outputCondition;

                Logger.getLogger().info("creating PDF/A file");

                // Reached only when nothing above threw, so the flag turns on only after every
                // PDFAInfo field is filled.
                rc.setCreatingPDFAFile(true);

            }
            catch (Exception ex)
            {
                Logger.getLogger().warning(ex.Message + " - Cannot create PDF/A file", ex);
                // Failure turns PDF/A output off but leaves the stored metadata and the pushed
                // node in place.
                rc.setCreatingPDFAFile(false);
            }
        }

        /// <summary>
        /// Pops the context only when a PDFANode is on top; any other top object is left where it
        /// is.
        /// </summary>
        public override void OnEnd(RenderingContext rc, XMLContext context)
        {
            Object parent = context.peek();

            if (parent is PDFANode)
            {
                context.pop();
            }
        }


        /// <summary>
        /// Rebuilds the element's inner markup as a string by replaying events from offset,
        /// stopping once the pdfa end tag is reached or read returns false. Example: a child x:m
        /// with attribute a=1 and text a &amp; b becomes &lt;x:m a="1"&gt;a &amp;amp;
        /// b&lt;/x:m&gt;, followed by the pdfa closing tag.
        /// </summary>
        private string readMetadata(IntermediateFormat iform, long offset)
        {
            PDFAIterator itr = new PDFAIterator(iform, offset, iform.getTempFileFullPath());

            StringBuilder buff = new StringBuilder();
            string tagName = null;
            string prefix = null;
            string chars = null;

            while (itr.read())
            {
                node_type nodeType = itr.getType();

                switch (nodeType)
                {
                    case node_type.start_element:

                        // the fo:pdfa element itself is skipped as PDFAIterator will reset to its start tag
                        if (!"pdfa".Equals(itr.getName()))
                        {
                            // Start tags other than pdfa are written with their prefix, if any,
                            // and each attribute as name="value"; attribute values are appended as
                            // read.
                            tagName = itr.getName();

                            ExtendedMap<string, string> attrs = itr.getAttributes();

                            buff.Append("<");

                            prefix = itr.getPrefix();
    
                            if (!StringHelper.empty(prefix))
                            {
                                buff.Append(prefix).Append(":");
                            }
                            buff.Append(tagName);

                            if (attrs == null || attrs.empty())
                            {
                                buff.Append(">");
                            } else {

                                foreach(KeyValuePair<String,String> attr in attrs)
                                {
                                    buff.Append(" ").Append(attr.Key).Append("=").Append("\"").Append(attr.Value).Append("\"");
                                }

                                buff.Append(">");
                            }

                        }

                        break;
                    case node_type.characters:

                        chars = itr.getCharacters();

                        // Text is escaped so that it stays well-formed inside the rebuilt markup.
                        chars = escapeAmpersands(chars);

                        buff.Append(chars);

                        break;
                    case node_type.end_element:

                        string uri = itr.getNamespaceURI();

                        prefix = itr.getPrefix();

                        buff.Append("</");
                        if (!StringHelper.empty(prefix))
                        {
                            buff.Append(prefix).Append(":");
                        }

                        // The closing tag is written before the pdfa check, so the result ends
                        // with the pdfa end tag, including its prefix.
                        buff.Append(itr.getName()).Append(">");

                        // if we are finished
                        if ("pdfa".Equals(itr.getName()))
                        {
                            // Marks the iterator finished so that reading stops after the pdfa end
                            // tag.
                            itr.setFinished(true);
                        }

                        break;

                }


            }
            return buff.ToString();


        }


        /// <summary>
        /// Replaces &amp;, &lt; and &gt; with entity references, e.g. a&lt;b &amp; c becomes
        /// a&amp;lt;b &amp;amp; c. Input that StringHelper.empty reports as empty, and text
        /// containing none of the three characters, is returned as the same string without building
        /// a copy.
        /// </summary>
        private string escapeAmpersands(string xml)
        {
            if (StringHelper.empty(xml))
            {
                return xml;
            }

            if (xml.IndexOf('&') < 0 && xml.IndexOf('<') < 0 && xml.IndexOf('>') < 0)
            {
                return xml;
            }


            StringBuilder buff = new StringBuilder();
            for (int i = 0; i < xml.Length; i++)
            {
                char chr = xml[i];

                if (chr == '&')
                {
                    buff.Append("&amp;");
                    continue;
                }
                if (chr == '<')
                {
                    buff.Append("&lt;");
                    continue;
                }
                if (chr == '>')
                {
                    buff.Append("&gt;");
                    continue;
                }
                buff.Append(chr);
            }

            return buff.ToString();
        }

    }

}
