/*
 * Handles the pdfx element. OnStart creates a PDFXNode, registers it on the rendering context and
 * pushes it, then fills the context's PDFXInfo from the element's attributes and turns PDF/X
 * output on. The color profile attribute is required and must name an existing file, either as
 * given or relative to the document's first base URI. The document is switched to CMYK when it is
 * not already in that color space. Any exception in that stage is logged as a warning and turns
 * PDF/X output off, leaving the node pushed.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.xml;
using System;
using ibex4.logging;

namespace ibex4.reading.pdfx
{
    class PDFXEventHandler : XMLEventHandler
    {
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            PDFXNode node = new PDFXNode(rc);

            // we need access to the node in later events
            rc.setPDFXNode(node);

            node.createProperties(evnt.context, evnt.attrs);

            evnt.context.push(node);

            try
            {
                PDFXInfo pdfXInfo = rc.getPDFXInfo();

                pdfXInfo.colorProfileFileName = evnt.attrs.get("color-profile-file-name");

                // must specify what the color profile is
                if (StringHelper.empty(pdfXInfo.colorProfileFileName))
                {
                    throw new Exception("attribute color-profile-file-name is mandatory when using ibex:pdfx");
                }

                // check to see if specified color profile exists

                ExtendedList<Object> baseUri = rc.getDocument().getBaseUri_XML();
                string firstBaseUri = null;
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

                // The name is tried as given first, then joined to the base; with a null base the
                // join yields /name, since C# concatenates null as empty text. If neither path
                // exists, the exception below ends setup.
                if (!IOHelper.FileExists(pdfXInfo.colorProfileFileName))
                {
                    // add path
                    pdfXInfo.colorProfileFileName = firstBaseUri + "/" + pdfXInfo.colorProfileFileName;

                    // still no luck
                    if (!IOHelper.FileExists(pdfXInfo.colorProfileFileName))
                    {
                        throw new Exception("specified color profile file [" + pdfXInfo.colorProfileFileName + "] does not exist");
                    }
                }

                eDocumentColorSpace colorSpace = rc.getDocumentColorSpace();

                // can't create PDF/X unless we are in CMYK space, force that
                if (colorSpace != eDocumentColorSpace.CMYK)
                {
                    Logger.getLogger().info("setting color space to CMYK to support PDF/X");
                    rc.getDocument().setColorSpaceCMYK();
                }

                string registryName = evnt.attrs.get("registry-name");

                // Null or empty values take a logged default; info, output-condition-identifier
                // and output-condition fall back silently to none, Custom and Not specified.
                if (registryName == null || registryName.Length == 0)
                {
                    registryName = "http://www.color.org";
                    Logger.getLogger().info("defaulting pdf/x registry name to " + registryName);
                }
                pdfXInfo.registryName = registryName;

                // ok, all remaining settings are optional, but there must be values
                string info = evnt.attrs.get("info");
                if (info == null || info.Length == 0)
                {
                    info = "none";
                }
                pdfXInfo.info = info;

                string outputConditionIdentifier = evnt.attrs.get("output-condition-identifier");
                if (outputConditionIdentifier == null || outputConditionIdentifier.Length == 0)
                {
                    outputConditionIdentifier = "Custom";
                }
                pdfXInfo.outputConditionIdentifier = outputConditionIdentifier;

                string outputCondition = evnt.attrs.get("output-condition");
                if (outputCondition == null || outputCondition.Length == 0)
                {
                    outputCondition = "Not specified";
                }
                pdfXInfo.outputCondition = outputCondition;

                Logger.getLogger().info("creating PDF/X file");

                // Set only after every check above has passed.
                rc.setCreatingPDFXFile(true);

            }
            catch (Exception ex)
            {
                Logger.getLogger().warning(ex.Message + " - Cannot create PDF/X file", ex);
                rc.setCreatingPDFXFile(false);
            }
        }
    }
}
