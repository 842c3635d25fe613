using ibex4.destinations;
using ibex4.fontdatabase;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.logging;
using System;
using System.Collections;
using System.IO;

namespace ibex4
{
	public class FODocument : IFODocument
    {
		private FODocumentImpl_PDF m_impl = null;
		/**
		 * <p>
		 * This is the main object for generating PDF versions of XSL-FO documents. An instance of FODocument
		 * should not be used by multiple threads concurrently.
		 * </p>
		 */
		public FODocument ()
		{
			FontFinder ff = new FontFinder();
			ff.init();			
			m_impl = new FODocumentImpl_PDF (ff);
		}

		/**
		 *  Creates the FODocument object with a preconfigured font finder.
		 * 
		 * @param finder - the font finder; if null a default one is created.
		 * 
		 * @since 4.4.3
		 * */
		public FODocument(FontFinder finder)
		{
			if (finder == null)
			{
				finder = new FontFinder();
			}
			finder.init();	// can call repeatedly
			m_impl = new FODocumentImpl_PDF(finder);
		}
		/**
		 * @since version 4.3
		 * 
		 * <p>
		 * Sets the identifier to use for a font family and style for which there is no entry in the registry.
		 */
		public void setNonRegistryFontIdentifier(String font_family, bool bold, bool italic, bool truetype, string identifier)
		{
			m_impl.setNonRegistryFontIdentifier(font_family, bold, italic, truetype, identifier);
		}
		/**
		 * Generates a PDF file from an XSL-FO file.
		 * <p>
		 *	Pass null or an empty string as the second argument if you do not want a PDF written
		 *  (for example, if you only want to count the number of pages which would result from this file).
		 * 
		 *  @param templateFileName The name of the XSL-FO file.
		 *  @param pdfFileName The name of the PDF file.
		 */
		public void generate(String templateFileName, String pdfFileName)
		{
			m_impl.generate(templateFileName, pdfFileName);
		}
		/**
		 * Loads the data of a font from memory for the given font family and style.
		 * 
		 * 	@since 4.3
		 * 
		 * @param  font_family Font family.
		 * @param  bold Bold 
		 * @param italic Italic
		 * @param fontData Font data
		 */
		
		public void loadFontFromMemory(String font_family, bool bold, bool italic,  byte[] fontData)
		{
			m_impl.loadFontFromMemory(font_family, bold, italic, fontData);
		}

		/**
		 * @since 4.3
		 * Makes one font family always be substituted with another.
		 * @param font_family  The font family which will be substituted.
		 * @param alias  The font family to use instead.
		 */
		public void setFontAlias(String font_family, String alias)
		{
			m_impl.setFontAlias(font_family, alias);
		}



		/**
		 *  Generate a PDF file from an XML file.
		 *  @param documentStream The stream from which to read the XSL-FO XML.
		 *  @param PDFStream The stream to which to write the PDF.
		 *  @param closeOutputStream If true, closes the output stream.
		 */
		public void generate(Stream documentStream, Stream PDFStream, bool closeOutputStream)
		{
			m_impl.generate (documentStream, PDFStream, closeOutputStream);
		}
		/**
		 *  Generate a PDF file from an XML file.
		 *  @param documentStream The stream from which to read the XSL-FO XML.
		 *  @param PDFStream The stream to which to write the PDF.
		 */
		public void generate(Stream documentStream, Stream PDFStream)
		{
			m_impl.generate (documentStream, PDFStream, true);
		}



		/**
		 *  Generate a PDF file from a combination of data (xml) and formatting (xsl) streams.
		 *  @param xml The stream from which to read the XML.
		 *  @param xsl The stream from which to read the XSL formatting data.
		 *  @param pdf The stream to which to write the PDF.
		 */
		public void generate(Stream xml, Stream xsl, Stream pdf)
		{
			m_impl.generate (xml, xsl, pdf, true);
		}
		/**
		 *  Generate a PDF file from a combination of data (xml) and formatting (xsl) streams.
		 *  @param xml The stream from which to read the XML.
		 *  @param xsl The stream from which to read the XSL formatting data.
		 *  @param pdf The stream to which to write the PDF.
		 *  @param xsltParams An hashtable of key/value pairs of extension functions or variables referenced by the XSL transformation files.
		 */
		public void generate(Stream xml, Stream xsl, Stream pdf, Hashtable xsltParams)
		{
			m_impl.generate (xml, xsl, pdf, true, xsltParams);
		}
		/**
		 *  Generate a PDF file from a combination of data (xml) and formatting (xsl) streams.
		 *  @param xml The stream from which to read the XML.
		 *  @param xsl The stream from which to read the XSL formatting data.
		 *  @param pdf The stream to which to write the PDF.
		 *  @param closeOutputStream If true, closes the output stream.
		 */
		public void generate(Stream xml, Stream xsl, Stream pdf, bool closeOutputStream)
		{
			m_impl.generate (xml, xsl, pdf, closeOutputStream);
		}

		/**
		 *  Generate a PDF file from a combination of data (xml) and formatting (xsl) streams.
		 *  @param xml The stream from which to read the XML.
		 *  @param xsl The stream from which to read the XSL formatting data.
		 *  @param pdf The stream to which to write the PDF.
		 *  @param closeOutputStream If true, closes the output stream.
		 *  @param xsltParams An hashtable of key/value pairs of extension functions or variables referenced by the XSL transformation files.
		 */
		public void generate(Stream xml, Stream xsl, Stream pdf, bool closeOutputStream, Hashtable xsltParams)
		{
			m_impl.generate (xml, xsl, pdf, closeOutputStream, xsltParams);
		}

		/**
		 * Used to set the base path from which to look for XML. Only use this if working with streams.
		 */
		public void setBaseURI_XML(String value)
		{
			m_impl.setBaseURI_XML (value);
		}
		/**
		 * Used to set the base path from which to look for XSL. Only use this if working with streams.
		 */
		public void setBaseURI_XSL(String value)
		{
			m_impl.setBaseURI_XSL (value);
		}
		/**
		 * Users of this class can use this function to make available to ibex images <br>
		 * by using the name as their logical url in the xml file.
		 * <br>
		 * e.g.<br>
		 * 	<fo:external-graphic src="Logo" height="1cm" content-width="100%" />      <br>
		 * <br>
		 * 
		 * @param stream - the stream containing image data
		 * @param key  - the name that the image will be refered to by in the xml <br>  file.
		 */
		public void addNamedImage(String key, Stream stream)
		{
			if ((key == null) || (stream == null))
			{
                Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
            }
			m_impl.addNamedImage(key, stream);
		}
		/**
		 * Users of this class can use this function to make available to ibex images <br>
		 * by using the name as their logical url in the xml file.
		 * <br>
		 * e.g.<br>
		 *  <fo:external-graphic src="Logo" height="1cm" content-width="100%" />      <br>
		 * <br>
		 * 
		 * @param bytes  - the image data
		 * @param key  - the name that the image will be refered to by in the xml  <br> file.
		 */
		public void addNamedImage(String key, byte[] bytes)
		{
			if ((key == null) || (bytes == null))
			{
                Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
            }
			m_impl.addNamedImage(key, bytes);
		}
		internal byte[] getNamedImage(String key)
		{
			if (key == null)
			{
				return null;
			}

			return m_impl.getNamedImage(key);
		}
		/**
		 * Returns the number of pages created by the last generation, or 0 if none have been created.
		 * @since 4.2
		 */
		public int getPageCount()
		{
			return m_impl.getPageCount();
		}

		/**
		 * Gives credentials to the URI resolver for access to protected materials.
		 *	@param prefix - entries for which this prefix applies
		 *	@param username - the user name
		 *	@param password - the password
		 *	@param domain - windows users need 'domain'. Set to empty string if you don't require it.
		 * @since 4.5.0
		 */
		public void setNetworkCredentials(String prefix, String username, String password, String domain)
		{
			m_impl.setNetworkCredentials(prefix, username, password, domain);
		}

		/**
		 * Forces the version of PDF that is produced. Supported values are "1.3", "1.4", "1.5" and "1.6".
		 * @param value
		 */
		public void ForcePDFVersion(String value)
		{
			if (m_impl != null)
			{
				m_impl.ForcePDFVersion(value);
			}
		}
		public void setTemporaryFileManager(ITemporaryFileManager manager)
		{
			if (m_impl != null)
			{
				m_impl.setTemporaryFileManager(manager);
			}
		}
		/**
		 * 
		 * @since 4.7.24
		 */
		public IbexSettings Settings
		{
			get
			{
				return m_impl.Settings;
			}
		}

		public void setFontCallback(IFontCallback manager) 
		{
			if (m_impl != null)
			{
				m_impl.setFontCallback(manager);
			}
		}
		public void setProgressCallback(IProgressCallback callback)
		{
			if (m_impl != null)
			{
				m_impl.setProgressCallback(callback);
			}
		}

		public void setPageNumberFormatCallback(IPageNumberFormatCallback callback)
		{
			if (m_impl != null)
			{
				m_impl.setPageNumberFormatCallback(callback);
            }
		}
		/**
		 * Returns an indication of whether layout failed. 
		 * @return true if layout failed. 
		 */
        public bool getLayoutFailed()
        {
			if (m_impl == null)
				return false;
			return m_impl.getLayoutFailed();
        }
    }
}
