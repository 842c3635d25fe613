using ibex4.destinations;
using ibex4.fontdatabase;
using System;
using ibex4.interfaces;
using ibex4.fonts;
using System.IO;
using ibex4.renderer;
using ibex4.logging;
using ibex4.utils.helpers;
using System.Xml;
using System.Xml.Xsl;
using System.Collections;
using ibex4.xml;
using ibex4.creation;
using ibex4.destinations.pdf;
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.logical
{
	/**
	 * The implementation that produces PDF documents.
	 */
	internal class FODocumentImpl_PDF : FODocument_Implementation, IFODocument
	{
		public FODocumentImpl_PDF(FontFinder finder) : base(new FontFactory(finder), new DestinationManager_PDF(), finder)
		{
		}
	}

	/**
	 * This implementation produces PDF documents.
	 */
	abstract class FODocument_Implementation : DocumentBase
	{
        public FODocument_Implementation(FontFactory pool, DestinationManager manager, FontFinder finder) : base(pool, manager, finder)
        {
        }

        protected Renderer _renderer = new Renderer();

		/// <summary>
		/// Keys are stored lower-cased, so lookups by image name ignore case.
		/// </summary>
		private ExtendedMap<object, object> _namedImages = new ExtendedMap<object, object>();

		/**
		 * This method takes a file input stream, as produced above and based on the file name of 
		 * the opened file tries to set the output base address.
		 */
		private void tryAndSetBaseURI_XML(Stream stream)
		{
			if (stream == null)
			{
				return;
			}
				
			bool should_try_last_ditch = true;
			// A file stream's Name is the path it was opened with, so it gives the base address
			// directly and the run-parameter fallback is skipped.
			if (stream is FileStream)
			{
				FileStream fs = (FileStream)stream;
				setBaseURI_XML (fs.Name, false);
				should_try_last_ditch = false;
			}
			if (should_try_last_ditch)
			{
				RenderingContext rc = getRC();
				if (rc != null)
				{
					// This parameter is set by generate(String, String). The name is made rooted
					// and then cut back to its folder before it becomes the base address.
					String filename = rc.getRunParameter("xml-file-name");
					if (filename != null)
					{
						if (!IOHelper.isPathRooted(filename))
						{
							filename = IOHelper.makeRooted(filename);
						}

						filename = IOHelper.stripFileNameLeavingPath(filename);

						setBaseURI_XML(filename, false);
					}
				}

			}
		}
		/**
		 * This method takes a file input stream, as produced above and based on the file name of 
		 * the opened file tries to set the xsl output base address.
		 */
		private void tryAndSetBaseURI_XSL(Stream stream)
		{
			if (stream == null)
			{
				return;
			}
			// Only file streams give an XSL base address; any other stream leaves it unset.
			if (stream is FileStream)
			{
				FileStream fs = (FileStream)stream;
				setBaseURI_XSL(fs.Name, false);
			}
		}

		/// <summary>
		/// Used only by generate without a stylesheet. It passes a null stylesheet, so the input is
		/// read as XSL-FO directly.
		/// </summary>
		private void generateStreams(Stream template, Stream output, bool closeOutputStream)
		{
			if (StringHelper.empty(m_rc.Settings.BaseURI_XML))
			{
				tryAndSetBaseURI_XML(template);
			}
			else
			{
				_baseURI_XML.push_back(m_rc.Settings.BaseURI_XML);
			}

			// generate document, pass the streams
			generateStreams(template, null, output, closeOutputStream, null);
		}
		public bool getLayoutFailed()
        {
			RenderingContext rc = getRC();
			// Returns false when there is no rendering context.
			if (rc == null)
				return false;
			return rc.LayoutHasFailed;
        }
		public void generate(String templateFileName, String pdfFileName)
		{
			// The file name is recorded as a run parameter so the base-address fallback can find
			// it when the stream gives no name.
			RenderingContext rc = getRC();
			if (rc != null)
			{
				rc.setRunParameter("xml-file-name", templateFileName);
			}
			setBaseURI_XML_IfPathIsRooted(templateFileName);

				// generate a pdf!
			FileStream documentStream = new FileStream (templateFileName, FileMode.Open, FileAccess.Read);
			Stream pdfStream = Stream.Null;	// no PDF is wanted: the pages are still counted
			if (!StringHelper.empty(pdfFileName))
			{
				pdfStream = new FileStream (pdfFileName, FileMode.Create, FileAccess.Write);
			}
			// Both streams are disposed even if generation throws.
			using (documentStream)
			{
				using (pdfStream)
				{
					generateStreams(documentStream, pdfStream, true);
				}
			}
			
		}

		/**
		 *  Generate a PDF file from an XML file.
		 *  @param documentStream The stream from which to read the XSL-FO XML.
		 *  @param PDFStream The stream to which to write the PDF.
		 *  @param closeOutputStream If true, closes the output stream.
		 */
		public void generate(Stream documentStream, Stream PDFStream, bool closeOutputStream)
		{
			generateStreams(documentStream, PDFStream, closeOutputStream);
		}

		/** 
		 * Generate a formatted object document (via XSLT
		 * Transformation) and immediately start to render 
		 * it to a PDF.
		 * @param documentStream The source xml stream.
		 * @param xslStream The stream containing the XSLT transformation. 
		 * @param PDFStream The stream to which a PDF will be
		 *          written.
		 *  @param closeOutputStream If true, closes the output stream.
		 */
		public void generate(Stream documentStream, Stream xslStream, Stream PDFStream, bool closeOutputStream)
		{
			generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, null);
		}

		/** 
		 * Generate a formatted object document (via XSLT
		 * Transformation) and immediately start to render 
		 * it to a PDF.
		 * @param documentStream The source xml stream.
		 * @param xslStream The stream containing the XSLT transformation. 
		 * @param PDFStream The stream to which a PDF will be
		 *          written.
		 *  @param closeOutputStream If true, closes the output stream.
		 * @param xsltParams Parameters and extension objects for the transformation.
		 */
		public void generate(Stream documentStream, Stream xslStream, Stream PDFStream, bool closeOutputStream, Hashtable xsltParams)
		{
			generateStreams(documentStream, xslStream, PDFStream, closeOutputStream, xsltParams);
		}
		
		public override void render()
		{
            _renderer.endPDFFile();
		}
		public override void initialiseRenderer()
		{
            _renderer.initialise(getRC());
		}

		public Renderer getRenderer()
		{
			return _renderer;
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
			// Null arguments are logged and ignored rather than thrown.
			if ((key == null) || (stream == null))
			{
				Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
				return;
			}
			byte[] byts = null;
			// ToArray copies the whole buffer whatever the current Position is. Other streams are
			// read from their current position until Read returns 0.
			if (stream is MemoryStream)
			{
				MemoryStream ms = (MemoryStream)(stream);
				byts = ms.ToArray();
			}
			else
			{
				MemoryStream ms = new MemoryStream();
				int bufferSize = 65536;
				byte[] buffer = new byte[bufferSize];
				int amount = 0;
				amount = stream.Read(buffer, 0, bufferSize);
				while (amount > 0)
				{
					ms.Write(buffer, 0, amount);
					amount = stream.Read(buffer, 0, bufferSize);
				}
				byts = ms.ToArray();
			}
			// Empty stream data is not stored, unlike the byte-array overload. A later call with
			// the same key replaces the earlier image.
			if ((byts != null) && (byts.Length > 0))
			{
                _namedImages[key.ToLower()] = byts;
			}
		}
		/**
 		* Users of this class can use this function to make available to ibex images <br>
		* by using the name as their logical url in the xml file.
		* <br>
		* e.g.<br>
		*  <fo:external-graphic src="Logo" height="1cm" content-width="100%" />      <br>
		* <br>
		* 
		* @param image  - the image data
		* @param key  - the name that the image will be refered to by in the xml  <br> file.
		*/
        public void addNamedImage(String key, byte[] image)
		{
			if ((key == null) || (image == null))
			{
				Logger.getLogger().severe("cannot call addNamedImage with null key or stream");
				return;
			}

			
			_namedImages[key.ToLower()] = image;
		}
        internal byte[] getNamedImage(String key)
		{
			if (key == null)
			{
				return null;
			}	
			return (byte[]) _namedImages[key.ToLower()];
		}
		/**
		 * Returns the number of pages created by the last generation, or 0 if none have been created.
		 * @since 4.2
		 */		
		public virtual int getPageCount()
		{
			return getPagesCreated();
		}

		/**
		 * Forces the version of PDF that is produced.
		 * @param value
		 */
		public override void ForcePDFVersion(String value)
        {
            base.ForcePDFVersion(value);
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
			RenderingContext rc = getRC();
			if (rc != null)
			{
				rc.addCredentials(prefix, username, password, domain);
			}
		}

		/**
		 * Sets a web proxy.
		 */
		public void setWebProxy(System.Net.IWebProxy proxy)
		{
			getRC().setWebProxy(proxy);
		}
		/**
		 * Generate a formatted object document (via XSLT
		 * Transformation) and immediately start to render 
		 * it to a PDF.
		 * @param xml_stream The source xml stream.
		 * @param xsl_stream The stream containing the XSLT transformation, or null.
		 * @param output_stream The stream to which the resulting PDF will be written.
		 * @param closeOutputStream If true, closes the output stream.
		 * @param xsltParams Parameters and extension objects for the transformation.
		 */

        private void generateStreams(Stream xml_stream, Stream xsl_stream, Stream output_stream, bool closeOutputStream, Hashtable xsltParams)
		{
			ibex4.versioning.XVersion.GetEvaluation();
			RenderingContext rc = getRC();
			rc.getFactory().populateSharedProperties(); // initial values such as line-height normal and page-height auto read the settings now in force
			if (output_stream != null)
			{
				// A null output stream leaves the context's destination as it was. The destination
				// is set before the renderer is initialised.
				rc.setDestinationStream(output_stream);
			}
			rc.initialiseRenderer();

			if (StringHelper.empty(rc.Settings.BaseURI_XML))
			{
				tryAndSetBaseURI_XML(xml_stream);
			}
			else
			{
				_baseURI_XML.push_back(m_rc.Settings.BaseURI_XML);
			}

			if (StringHelper.empty(rc.Settings.BaseURI_XSL))
			{
				tryAndSetBaseURI_XSL(xsl_stream);
			}
			else
			{
				setBaseURI_XSL(rc.Settings.BaseURI_XSL, false);
			}

			Assembler assembler = getRC().getAssembler();

			IntermediateFormatCreator i_creator = null;

			string newfilename = null;
			Stream xsltransform = null;
			// Do we have a formatting file?

					if (xsl_stream == null) // no stylesheet; use straight XSL-FO stream
					{

						i_creator = new IntermediateFormatCreator(this, xml_stream);
					}
					else
					{
						Logger.getLogger().info("doing XSLT transform");
						try
						{
							XslCompiledTransform tf = new XslCompiledTransform();
							XsltArgumentList xslArgs = new XsltArgumentList();

							// Were there any parameters to the transformation call passed in?
							if ((xsltParams != null) && (xsltParams.Count > 0))
							{
								foreach (DictionaryEntry dev in xsltParams)
								{
									Logger.getLogger().info("[" + dev.Key + "]=[" + dev.Value + "]");
									if (dev.Value is string)
									{
										xslArgs.AddParam((string)dev.Key, "", (string)dev.Value);
									}
									else
									{
										xslArgs.AddExtensionObject((string)dev.Key, dev.Value);
									}
								}
							}


							string xsl_base_uri = getBaseUri_XSL();
							ExtendedList<object> al = getBaseUri_XML();

							XmlResolver resolver = new CustomUrlResolver(al, xsl_base_uri);
							XsltSettings settings = new XsltSettings(true, true); // this is .net VERY DANGEROUS (XmlDocument etc can open documents)
							XmlReaderSettings rd = new XmlReaderSettings();
							rd.MaxCharactersFromEntities = 10000000L; // the framework's default limit on characters produced by entity expansion
							rd.DtdProcessing = DtdProcessing.Parse;
							// The base URI lets relative includes and imports in the stylesheet
							// resolve through the resolver passed to Load.
							XmlReader isr = XmlReader.Create(xsl_stream, rd, xsl_base_uri);
							tf.Load(isr, settings, resolver);
							ITemporaryFileManager manager = m_rc.getTemporaryFileManager();
							// A null name from the supplied manager falls back to the default
							// manager.
							newfilename = manager.getFileName();
							if (newfilename == null)
							{
								newfilename = new DefaultTemporaryFileManager().getFileName();
							}

							// Open 'temp' output, start creating XSLT.
							xsltransform = new FileStream(newfilename, FileMode.Create, FileAccess.ReadWrite);

							XmlDocument doc = new XmlDocument();
							// XmlReader.Create copies the settings, so the resolver affects only
							// the source reader created below. DTDs and external entities in the
							// source then resolve through the custom resolver.
							rd.XmlResolver = resolver;
							XmlReader rxx = XmlReader.Create(xml_stream, rd);
							// The whole source document is loaded into memory before the
							// transform.
							doc.Load(rxx);
							using (XmlWriter xw = XmlWriter.Create(xsltransform, tf.OutputSettings))
								tf.Transform(new XmlNodeReader(doc), xslArgs, xw, resolver);
							// The result is closed and reopened read-only so the intermediate
							// reader starts at its beginning.
							xsltransform.Close();
							xsltransform = new FileStream(newfilename, FileMode.Open, FileAccess.Read);


							i_creator = new IntermediateFormatCreator(this, xsltransform);
							Logger.getLogger().info("XSLT transform completed");
						}
						catch (Exception ex)
						{
						// When the setting is off, the method returns before
						// commonCreationAndClose, so no document is created.
						if (!rc.Settings.ThrowExceptionOnXSTLException)
						{
							Logger.getLogger().severe("XSLT Transformation failed(1).", ex);
							return;
						}
						else
						{
							throw ex;
						}
						}
					}
	
				// i_creator is non-null here, because the only path that fails to set it returns
				// or throws.
				commonCreationAndClose(rc, i_creator, closeOutputStream, output_stream, newfilename, xsltransform);
		}
		/** 
		 * Creates the document, closes the output and removes the intermediate transformation result. 
		 */
		void commonCreationAndClose(RenderingContext rc, IntermediateFormatCreator intermediate_format_creator, bool close_output_stream, Stream output_stream, string xsl_swap_file_name, Stream fo_stream)
		{
			PDFCreator pdf_creator = new PDFCreator();
			{
				// The input must be read into intermediate form before the subsetting setting is
				// adjusted and the document is created from it.
				intermediate_format_creator.readXMLIntoIntermediateForm(rc);
				// Make sure we're not going to be subsetting fonts - don't need to if not embedding them
				if (!rc.Settings.EmbedTrueTypeFonts)
				{
					rc.Settings.SubsetFonts = false;
				}

				pdf_creator.createDocument(rc);

				rc.terminate();
				// Errors from closing the output are swallowed so the temporary files below are
				// still removed.
				if (output_stream != null & close_output_stream)
				{
					try
					{
						output_stream.Close();
					}
					catch (Exception)
					{
					}
				}

				if (xsl_swap_file_name != null)
				{
					// The transform result is closed before deletion, because an open file stream
					// can block deleting the file.
					if (fo_stream != null)
					{
						fo_stream.Close();
						fo_stream = null;
					}
					
					try
					{
						// Deletion errors are ignored. With KeepFOFile set, the path of the result
						// is logged instead.
						if (rc.Settings.KeepFOFile)
						{
							Logger.getLogger().info("did not delete transformation result ");
							Logger.getLogger().info(xsl_swap_file_name);
						}
						else
						{
							IOHelper.deleteFile(xsl_swap_file_name);
						}
					}
					catch (Exception)
					{
					}
				}
				
				pdf_creator.deleteTempFile(rc);
			}
		}
		/// <summary>
		/// These setters and the ones below do nothing when there is no rendering context.
		/// </summary>
		public void setTemporaryFileManager(ITemporaryFileManager manager)
		{
			if (m_rc != null)
			{
				m_rc.setTemporaryFileManager(manager);
			}
		}

		public void setFontCallback(IFontCallback manager)
		{
			if (m_rc != null)
			{
				m_rc.setFontCallback(manager);
			}
		}

		public void setProgressCallback(IProgressCallback callback)
		{
			if (m_rc != null)
			{
				m_rc.setProgressCallback(callback);
			}
		}
		public void setPageNumberFormatCallback(IPageNumberFormatCallback callback)
		{
			if (m_rc != null)
			{
				m_rc.setPageNumberFormatCallback(callback);
			}
		}
		public void loadFontFromMemory(String font_family, bool bold, bool italic, byte[] font_data)
		{
			if (m_rc != null)
			{
				m_rc.LoadFontFromMemory(font_family, bold, italic, font_data);
			}
		}
		public void setFontAlias(String font_family, String alias)
		{
			if (m_rc != null)
			{
				m_rc.setFontAlias(font_family, alias);
			}
		}
		public void setNonRegistryFontIdentifier(String font_family, bool bold, bool italic, bool truetype, string identifier)
		{
			if (m_rc != null)
			{
				m_rc.setNonRegistryFontIdentifier(font_family, bold, italic, truetype, identifier);
			}
		}



	}
}
