using System;
using System.Drawing.Imaging;
using ibex4.exceptions;
using ibex4.utils.helpers;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.utils;
using ibex4.fonts;
using ibex4.fontdatabase;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.logical
{
    /** Each type of implementation of interest (e.g. PDF) derives from this type.
 *  It holds the rendering context, the destination manager and the document wide settings.
 */
    abstract class DocumentBase : ObjectWithAttributes
    {

        #region Variables

        /** How many pages have been created by the call to createDocument. */
        int _pagesCreated;

        /** The base URL of the generating PDF. */
        string _pdfBaseURL;

        /** The destination manager of this document. */
        DestinationManager _destinationManager;

        /** The PDF version we will produce.*/
        string _pdfVersion = "1.4";

        /** The mode in which the generated PDF should be displayed. */
        ePageMode _pageMode;

        /** Our settings structure for client code to modify how we are to behave. */
        IbexSettings _settings = new IbexSettings();

        /** The base places to search for XML parts (entity references and include statements) in XML. */
        protected ExtendedList<object> _baseURI_XML = new ExtendedList<object>();
        //
        // PDF generation doesn't actually ever need to know this, so we can just
        // have a string.
        /** Where in the filesystem or other address space to look for referenced xsl files. */
        string _baseURI_XSL;

        /** Has the user provided an alternative value for the XSL path? */
        bool _baseURI_XSL_SetByUser;

        /** The color space we use. */
        eDocumentColorSpace _colorSpace = eDocumentColorSpace.RGB;

        /** Custom XML attributes parsed from the FO input file which we need to remember for later output.*/
        ExtendedMap<object, object> _xmlAttributes = new ExtendedMap<object, object>();

        /** Relatively positioned blocks whose rendering is put off until later. */
        ExtendedMap<object, object> _pendingRelativelyPostionedBlocks;

        /** Do we need a TOC? */
        bool _tableOfContentsRequired = false;

        /** A mapping of id -> block for unique id lookup.*/
        ExtendedMap<object, object> _uids;

        /** Named objects that are stored for later display. */
        ExtendedMap<object, object> _namedObjects = new ExtendedMap<object, object>();

        /** Select this to have your settings altered. */
        public IbexSettings Settings
        {
            // This is the same instance handed to the rendering context in the constructor, so
            // changes made through it reach rendering.
            get
            {
                return _settings;
            }
        }

        public ibex4.fonts.FontFactory getFontFactory()
        {
            return _fontPool;
        }

        #endregion

        abstract public void render();

        ExtendedMap<object, object> m_imagesCachedForReuseIfDuplicated = new ExtendedMap<object, object>();

        /** Records font usage within explicit fields to allow the minimum required subsets of fonts used to be embedded. */
        UsedFontCollection _fontsInFields = new UsedFontCollection();

        /** A constructor that sets up the rendering context. */
        public DocumentBase(FontFactory pool, DestinationManager manager, FontFinder finder) : base(null)
        {
            // The manager is checked because getDestination is called on it below; the font pool
            // and finder are stored without a check.
            if (manager == null)
            {
                throw new IbexException("The designation manager cannot be null");
            }
            _fontPool = pool;
            m_rc = new RenderingContext(
                new ObjectNumberer(),
                    this,
                    (EncryptorBase)null,
                    (Catalog)null,
                    new Assembler(),
                    pool,
                finder
                );
            _destinationManager = manager;


            setProperty((short)PropertyInformation.font_family, m_rc.Settings.DefaultFontFamily);
            m_rc.getAssembler().initialise(m_rc);
            // The destination is requested only once the rendering context exists, because the
            // manager builds it from that context.
            m_rc.setDestination(_destinationManager.getDestination(m_rc));
            m_rc.setSettings(_settings);

            // The current directory is always the first XML base entry; later setBaseURI_XML calls
            // append after it.
            _baseURI_XML.push_back(IOHelper.currentDir());
            // This is read after setSettings, so it comes from this document's own settings
            // object.
            _baseURI_XSL = m_rc.Settings.BaseURI_XSL;
        }
        /**
         * Final construction of a usable Uri object from the userAgent property and xml or xsl provided.
         * @param useragentvalue, the useragent property text passed into FODocument prior to use.

         * @param xmlorxsl the string text to be displayed for logging XML or XSL URI processing.
         *
         * @return a valid URI if calculable or exception.
         */
        Uri calculateURI(String useragentvalue, String xmlorxsl)
        {
            Uri calculated = null;

            // An empty user-agent value falls back to the current directory.
            if (StringHelper.empty(useragentvalue))
            {
                calculated = new Uri(IOHelper.currentDir());
            }
            else
            {
                // Backslashes become forward slashes, and a trailing slash is added so relative
                // references resolve inside the last segment instead of replacing it.
                useragentvalue = useragentvalue.Replace("\\", "/");
                if (!useragentvalue.EndsWith("/"))
                {
                    useragentvalue += "/";
                }

                try
                {
                    calculated = new Uri(useragentvalue);
                }
                catch (UriFormatException)
                {
                    if (useragentvalue.StartsWith("\\") || useragentvalue.StartsWith("/"))
                    {
                        String newarg = "file:///" + IOHelper.currentDrive() + useragentvalue;
                        Logger.getLogger().info("trying to use " + newarg + " as base URI for " + xmlorxsl);
                        calculated = new Uri(newarg);
                        Logger.getLogger().info("absolute path is now " + calculated.AbsolutePath);
                    }
                    else if (useragentvalue.Length > 1 && useragentvalue[1] == ':')
                    {
                        String newarg = "file:///" + useragentvalue;
                        Logger.getLogger().info("trying to use " + newarg + " as base URI for " + xmlorxsl);
                        calculated = new Uri(newarg);
                        Logger.getLogger().info("absolute path is now " + calculated.AbsolutePath);
                    }
                    else
                    {
                        // Anything else is treated as relative to the current directory, with a
                        // slash inserted between the two parts when needed.
                        String newarg = "file:///" + IOHelper.currentDir();
                        if (!newarg.EndsWith("/"))
                        {
                            newarg += "/";
                        }
                        newarg += useragentvalue;
                        Logger.getLogger().info("trying to use " + newarg + " as base URI for " + xmlorxsl);
                        calculated = new Uri(newarg);
                        Logger.getLogger().info("absolute path is now " + calculated.AbsolutePath);
                    }
                }
            }
            return calculated;
        }




        /**
		* Makes the cache key of an image from its name and resolution.
		*/
        private String makeImageKey(String name, int dpi)
        {
            System.Text.StringBuilder key = new System.Text.StringBuilder();
            // The name is lower-cased and the resolution appended, so lookups ignore the case of
            // the name, and one image at two resolutions is cached twice; e.g. "Logo.PNG" at 300
            // gives "logo.png-300dpi".
            key.Append(name.ToLower()).Append("-").Append(dpi).Append("dpi");

            return key.ToString();
        }
        /**
		 * Cache an image which will be used by both the FO and its backgrounds.
		 */
        public void addLogicalImage(LogicalImage image, int dpi)
        {
            String name = image.getLogicalName();
            String key = makeImageKey(name, dpi);
            // With caching off nothing is stored, so getImage cannot find the image later. An
            // image with the same key replaces the earlier one.
            if (m_rc.Settings.CacheImages)// re-use images rather than create them for every element using them
            {
                m_imagesCachedForReuseIfDuplicated[key] = image;
            }
        }
        /** Retrieve a cached image by name and resolution.

		 * @param name the name.
		 * @return the cached image, or null.
		 */
        public LogicalImage getImage(String name, int dpi)
        {
            String key = makeImageKey(name, dpi);

            return (LogicalImage)m_imagesCachedForReuseIfDuplicated[key];
        }

        /** Return the object numberer - used to distribute future object numbers.

		 * @return the ObjectNumberer in use.
		 */
        public ObjectNumberer getObjectNumberer()
        {
            return m_rc.getObjectNumberer();
        }
        /** Set the id -> block mapping for optimised unique id lookup.

		 * @param map the map.
		 */
        public void setUIDs(ExtendedMap<object, object> map)
        {
            _uids = map;
        }
        /** Get the id -> block mapping.

		 * @return the UID list.
		 */
        public ExtendedMap<object, object> getUIDs()
        {
            return _uids;
        }
        public void setTOCRequired(bool b)
        {
            _tableOfContentsRequired = b;
        }
        public bool getTableOfContentsRequired()
        {
            return _tableOfContentsRequired;
        }

        /**
		 * Apply encryption, if any is requested by the attributes, to the current PDF.
		 *
		 * @param attributes key value pairs such as
		 * "bits", "user-password", "owner-password", "deny-print", "deny-modify", "deny-extract" and similar.
		 */
        public void setSecurityAttributes(ExtendedMap<string, string> attributes)
        {
            // Encryption is switched on by "bits" equal to "true", by any deny flag equal to
            // "true", or by a non-empty user or owner password.
            bool tru = false;

			tru = tru || "true".Equals(attributes.get("bits"));
			tru = tru || "true".Equals(attributes.get("deny-assembly"));
			tru = tru || "true".Equals(attributes.get("deny-extract"));
			tru = tru || "true".Equals(attributes.get("deny-extract-for-accessibility"));
			tru = tru || "true".Equals(attributes.get("deny-fill-form-fields"));	
			tru = tru || "true".Equals(attributes.get("deny-modify"));
			tru = tru || "true".Equals(attributes.get("deny-modify-annotations"));
			tru = tru || "true".Equals(attributes.get("deny-print"));
			tru = tru || "true".Equals(attributes.get("deny-print-high-resolution"));
			tru = tru || !StringHelper.empty(attributes.get("user-password"));
			tru = tru || !StringHelper.empty(attributes.get("owner-password"));
			// The 40-bit encryptor is selected before the checks, so it is the setting even when
			// no encryption is requested.
			m_rc.setUsing40BitEncryptor(true);
			if (tru)
			{
				// A request for 128 bits is rejected with an exception.
				bool fails = "128".Equals(attributes.get("bits"));

				if (fails)
				{
					throw new IbexException("Ibex PDF Creator Standard Edition does not support 128 bit encryption");
				}

				if (!fails)
				{
					// These four permissions select the 128-bit encryptor instead of the 40-bit
					// one.
					fails = fails || "true".Equals(attributes.get("deny-assembly"));
					fails = fails || "true".Equals(attributes.get("deny-extract-for-accessibility"));
					fails = fails || "true".Equals(attributes.get("deny-modify-annotations"));
					fails = fails || "true".Equals(attributes.get("deny-print-high-resolution"));
				}
				// Decide to use 128 bit encryptor
				if (fails)
				{
					Logger.getLogger().info("using 128 bit encryption");
					m_rc.setUsing40BitEncryptor(false);
				}

				// An encryptor is installed only when encryption was requested; getEncrypted
				// reports exactly this.
				m_rc.setEncryptor(StandardSecurityHandlerFactory.getHandler(m_rc, this, attributes));
			}
		}

		/**
		 * See if this PDF document will be encrypted.
		 * @return whether or not this PDF has encryption turned on.
		 */
		public bool getEncrypted()
		{
			return m_rc.getEncryptor() != null;
		}
		/**
		 * Set the rendering context associated with this Document.
		 * @param rc the rendering context being used.
		 */
		public void setRenderingContext(RenderingContext rc)
		{
			m_rc = rc;
		}

		/**
		 * Get the rendering context associated with this FO document.
		 * @return the rendering context being used or null if none exists.
		 */
		public RenderingContext getRenderingContext()
		{
			return m_rc;
		}

		/** 
		 * Get the relatively positioned blocks whose rendering is put off until later, creating the map on first use.

		 * @return the pending relatively positioned blocks.
		 */
		public ExtendedMap<object, object> getPendingRelativelyPostionedBlocks()
		{
			// The map is created on first use, so callers always get a usable map.
			if (_pendingRelativelyPostionedBlocks == null)
			{
				_pendingRelativelyPostionedBlocks = new ExtendedMap<object, object>();
			}
			return _pendingRelativelyPostionedBlocks;
		}

		/** 
		 * Stores a named object for later display.

		 * @param name the name.
		 * @pre name != null && name.length () > 0
		 * @param theObject the object in question.
		 */
		public void addNamedObject(String name, Object theObject)
		{
			// An empty name is rejected as well as a null one.
			if ((name == null) || (name.Length == 0))
			{
				throw new IbexException("addNamedObject: Object name cannot be null");
			}
			// A null object is ignored and any existing entry is kept; a non-null object under an
			// existing name replaces it.
			if (theObject != null)
			{
				_namedObjects[name] = theObject;
			}
		}
		/** Get the stored named object.

		 * @return the store of named objects.
		 */
		public ExtendedMap<object, object> getNamedObjects()
		{
			return _namedObjects;
		}
		/** Get a handle on the font usage within fields.

		 * @return the collection of font usage.
		 **/
		public UsedFontCollection getFontsUsedInFields()
		{
			return _fontsInFields;
		}

		/**
		 * Get the number of pages that have been created.

		 * @return the number of pages created.
		 */
		public int getPagesCreated()
		{
			return _pagesCreated;
		}


		/**
		 * Increment the count of created pages.
		 */
		public void incrementCreatedPageCount()
		{
			_pagesCreated++;
		}
        /**
         * Allows the concrete implementation to initialise its renderer.
         */
        public virtual void initialiseRenderer()
        {
        }
        /** Get the colour space used by the current Document.

		 * @return the colour space used at the moment for this document.
		 */
        public eDocumentColorSpace getDocumentColorSpace()
        {
            return _colorSpace;
        }

        /**
		 * Set the documents color space to the CMYK color space.
		 */
        public void setColorSpaceCMYK()
        {
            _colorSpace = eDocumentColorSpace.CMYK;
        }
        /** The base URIs to search when satisfying the input resources for XML.

		 * @return the list of base URIs to check.
		 */
        public ExtendedList<object> getBaseUri_XML()
        {
            return _baseURI_XML;
        }
        /**
		* The base URI to use for XSL inputs only.

		* @return a URI.
		*/
        public string getBaseUri_XSL()
        {
            return _baseURI_XSL;
        }
        /** Set the public PDF base URL.

		 * @param url the url in question.
		 */
        public void setPDFBaseURL(String url)
        {
            _pdfBaseURL = url;
        }

        /**
		 * Get the public PDF base URL that this PDF file would be accessed by.

		 * @return the base URL.
		 */
        public string getPDFBaseURL()
        {
            return _pdfBaseURL;
        }

        /**
		 * Set the page mode for this document.

		 * @param attrs the specification of the mode.
		 */
        public void setPageMode(ExtendedMap<string, string> attrs)
        {
            // A missing or unrecognised value leaves the current mode unchanged; "bookmarks" maps
            // to the outlines mode.
            string s = attrs.get("page-mode");
            if ("none".Equals(s))
            {
                _pageMode = ePageMode.none;
            }
            else if ("bookmarks".Equals(s))
            {
                _pageMode = ePageMode.outlines;
            }
            else if ("thumbs".Equals(s))
            {
                _pageMode = ePageMode.thumbs;
            }
            else if ("fullscreen".Equals(s))
            {
                _pageMode = ePageMode.fullscreen;
            }
        }

        /**
		* Get this document's page mode.

		* @return the page mode requested.
		*/
        public ePageMode getPageMode()
        {
            return _pageMode;
        }
        /**
		* Add a new key-value pair into the custom list of XML key-value pairs parsed from the document for later output.

		* @param key the attribute key.
		* @param value the attribute value.
		*/
        public void addCustomAttribute(string key, String value)
        {
            _xmlAttributes.Add(key, value);
        }

        /**
		* Get the custom attributes stored at this point.

		* @return the list of attributes stored at this point.
		*/
        public ExtendedMap<object, object> customAttributes()
        {
            return _xmlAttributes;
        }

		public void setBaseURI_XML_IfPathIsRooted(String value)
		{

			if (value == null)
			{
				return;
			}

			// A rooted path is added as it stands. Otherwise it is made rooted and the file name
			// is stripped, so passing the path of an input file adds the directory that holds it.
			if (IOHelper.isPathRooted(value))
			{
				setBaseURI_XML(value, true);
			}
			else
			{
				value = IOHelper.makeRooted(value);
				value = IOHelper.stripFileNameLeavingPath(value);
				setBaseURI_XML(value, true);
			}

		}

		public void setBaseURI_XSL_IfPathIsRooted(String value)
		{	
			if (value == null)
			{
				return;
			}

			// Unlike the XML variant, a value that is not rooted is ignored here.
			if (IOHelper.isPathRooted(value))
			{
				setBaseURI_XSL(value, true);
			}
		}

		/** Set the XML base URI to use. This function can be supplied multiple values.
		 * @param value the xml path to check.
		 */
		public void setBaseURI_XML(String value)
		{
			setBaseURI_XML(value, true);
		}
		/**
		* Set the XSL base URI to use.

		* @param value the value to search.
		*/
		public void setBaseURI_XSL(String value)
		{
			setBaseURI_XSL(value, true);
		}

		/**
		* Set the XML base URI to use.
		* @param value the xml path to check.
		* @param userIsChangingIt Whether or not this value is provided by the user.
		*/
		public void setBaseURI_XML(String value, bool userIsChangingIt)
		{
			// Values are appended to the list, and earlier entries, including the current
			// directory, are kept. Duplicates are not removed.
			_baseURI_XML.push_back(value);
		}

		/**
		* Set the XSL base URI to use.

		* @param value the value to search.
		* @param userIsChangingIt Whether or not this value is provided by the user.
		*/
		public void setBaseURI_XSL(String value, bool userIsChangingIt)
		{
			// If a user ever sets this URI, we need to remember it, so that it is not
			// automatically altered again later in the run.

			if (userIsChangingIt)
			{
				// The flag is set before the null test, so a user call with null still blocks
				// later automatic changes.
				_baseURI_XSL_SetByUser = true;
			}

			String value2 = value;
			// After a user has set the value, automatic calls return without changing it. Null
			// never replaces the current value, and a path that is not rooted is made rooted
			// before it is stored.
			if ((value2 != null) || !userIsChangingIt && _baseURI_XSL_SetByUser)
			{

				if (!userIsChangingIt && _baseURI_XSL_SetByUser)
				{
					return;
				}
				if (value2 == null)
				{
					return;
				}
				if (!IOHelper.isPathRooted(value2))
				{
					value2 = IOHelper.makeRooted(value2);
				}
				_baseURI_XSL = value2;
			}

		}

		/// <summary>
		/// Only 1.3 to 1.6 are accepted. Any other value is logged as severe and leaves the current
		/// version, "1.4" by default, unchanged; no exception is thrown.
		/// </summary>
		public virtual void ForcePDFVersion(String value)
		{
            // these are the only ones we can actually cope with.
            if ("1.3".Equals(value))
            {
                _pdfVersion = "1.3";
            }
            else if ("1.4".Equals(value))
            {
                _pdfVersion = "1.4";
            }
            else if ("1.5".Equals(value))
            {
                _pdfVersion = "1.5";
            }
            else if ("1.6".Equals(value))
            {
                _pdfVersion = "1.6";
            }
            else
            {
                Logger.getLogger().severe("cannot set PDF version to " + value);

            }

        }


        /**
         * Get the version of PDF that this document will be output as.
         * @return the version of PDF that has been chosen for output.
         */
        public string getPDFVersion()
        {
            return _pdfVersion;
        }
        FontFactory _fontPool;
    }
}
