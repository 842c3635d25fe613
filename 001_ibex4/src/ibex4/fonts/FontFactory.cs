/*
 * Resolves the font-family, font-weight and font-style attributes of a formatting object into an
 * ILogicalFont. getFont splits a comma-separated family list and tries each name through
 * getFontByName, which asks the font database for the best match and hands file-backed entries to
 * the TrueType or Type1 loaders. The loaders call makeTTFont or makeType1Font; these parse a font
 * file once and report the result by writing it into _documentFonts rather than returning it, so
 * callers read the cache back afterwards. Each failure path stores a Helvetica variant or
 * _fallback under the lookup key, so a name that cannot be resolved is only worked out once per
 * factory.
 */
using System;
using System.Text;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.utils;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.utils.helpers;
using ibex4.constants;
using ibex4.logging;
using ibex4.fonts.generated;
using ibex4.fontdatabase;
using ibex4.renderer;
using ibex4.exceptions;



namespace ibex4.fonts
{
	internal class FontFactory
	{
		/// <summary>
		/// Built-in standard fonts created once per process and shared by every factory; the
		/// Helvetica variants double as substitutes whenever a requested font cannot be matched or
		/// loaded.
		/// </summary>
		public static readonly ILogicalFont COURIER = new Courier();
		public static readonly ILogicalFont COURIERBOLD = new CourierBold();
		public static readonly ILogicalFont COURIERITALIC = new CourierOblique();
		public static readonly ILogicalFont COURIERBOLDITALIC = new CourierBoldOblique();
		public static readonly ILogicalFont HELVETICA = new Helvetica();
		public static readonly ILogicalFont HELVETICABOLD = new HelveticaBold();
		public static readonly ILogicalFont HELVETICAITALIC = new HelveticaOblique();
		public static readonly ILogicalFont HELVETICABOLDITALIC = new HelveticaBoldOblique();
		public static readonly ILogicalFont TIMES = new TimesRoman();
		public static readonly ILogicalFont TIMESBOLD = new TimesBold();
		public static readonly ILogicalFont TIMESITALIC = new TimesItalic();
		public static readonly ILogicalFont TIMESBOLDITALIC = new TimesBoldItalic();
		public static readonly ILogicalFont ZAPF = new ZapfDingbats();
		public static readonly ILogicalFont SYMBOL = new Symbol();

        /// <summary>
        /// Passed to getFont as code_point to mean "accept the first font that resolves, without
        /// checking glyph coverage".
        /// </summary>
        public const int CODE_POINT_IGNORED = -1;

        /// <summary>
        /// Parsed TrueType fonts keyed by "filename#collectionIndex" (or by callback identifier
        /// alone), so two family names that map to the same face share one parsed font and one
        /// unique name.
        /// </summary>
        ExtendedMap<object, object> _truetype_fonts_by_filename = new ExtendedMap<object,object>();
		/// <summary>
		/// Parsed Type1 fonts keyed by the .pfm file name only.
		/// </summary>
		ExtendedMap<object,object> _type1fontsByFileName = new ExtendedMap<object,object>();
		ExtendedMap<object,object> _fontsInformed = new ExtendedMap<object,object>();
		/// <summary>
		/// Font stored and returned when a TrueType or Type1 file fails to load.
		/// </summary>
		private ILogicalFont _fallback = HELVETICA;

		internal FontFactory(FontFinder finder)
		{
			m_fontFinder = finder;
		}

		/// <summary>
		/// Main cache from a lowercased key to the resolved font; keys are "name+weight+style"
		/// combinations, the "+normal+" keys used for fake bold, or plain names passed to the make
		/// methods.
		/// </summary>
		private ExtendedMap<object,object> _documentFonts = new ExtendedMap<object,object>();
		/// <summary>
		/// True only while getFont is trying candidate names; the finally block resets it even if a
		/// lookup throws.
		/// </summary>
		private bool _suppressUsedButNotDefinedMessage;
		/// <summary>
		/// Counter appended to "F-" or "Font-" to give each newly parsed font a distinct unique
		/// name; it advances only when a parser actually produces a font, and TrueType and Type1
		/// fonts share it, so their numbers never repeat.
		/// </summary>
		long _fontNumberSource;
		private FontFinder m_fontFinder;

		/// <summary>
		/// Example: family "'Arial', Times" becomes ["Arial", "Times"]; with a real code_point,
		/// Arial is returned only if it supports that code point, otherwise Times is returned as
		/// the last name without any coverage check.
		/// </summary>
		public ILogicalFont getFont(ObjectWithAttributes source, int code_point)
		{
			// =============================================================================================
			// code_point is only used if code_point != CODE_POINT_IGNORED, and there is more than one name
			// =============================================================================================

			RenderingContext rc = source.getRC();
			string family = source.get(Ids.FONT_FAMILY).getString(source);

			ExtendedList<object> fonts = new ExtendedList<object>();

			int numberOfNames;
			int lastIndex;
            // A single name is not split, so any surrounding quotes are left for getFontByName to
            // strip.
            if (family.IndexOf(",") == -1)
            {
                // Short circuit for the common case,
                fonts.push_back(family);
            }
            else
            {
                String[] fontsmade = StringHelper.Split(family, ',');
                for(int k=0;k<fontsmade.Length;k++) {
                    string fontname = fontsmade[k].Trim();
                    // One leading and one trailing quote of either kind are removed independently,
                    // so "'Arial\"" becomes Arial.
                    if (fontname.StartsWith("\"") || fontname.StartsWith("'"))
                    {
                        fontname = fontname.Substring(1);
                    }
                    if (fontname.EndsWith("\"") || fontname.EndsWith("'"))
                    {
                        fontname = fontname.Substring(0, fontname.Length - 1);
                    }
                    fonts.push_back(fontname);
                }
            }

			numberOfNames = fonts.size();
			lastIndex = numberOfNames - 1;

			for(int i=0;i<numberOfNames;i++)
			{
				string font_name = (string)fonts.getAt(i);
				try
				{
					_suppressUsedButNotDefinedMessage = true;
					ILogicalFont found = getFontByName(rc,source,font_name);
					if(found != null)
					{
						// The last candidate is accepted without a coverage check, so a list
						// always ends on its last name that resolves.
						if(lastIndex == i || CODE_POINT_IGNORED == code_point)
						{
							return found;
						}
						if(found.getSupportsCodePoint(code_point))
						{
							return found;
						}
					}
				}
				finally
				{
					_suppressUsedButNotDefinedMessage = false;
				}
			}

			// Reached only when every name resolved to null.
			return FontFactory.HELVETICA;
		}

		/// <summary>
		/// Looks up the cache key built from the unquoted name plus the source's weight and style,
		/// then falls back to the font database and the loaders. Weight and style are passed to the
		/// database in their original case, while only the key is lowercased.
		/// </summary>
		private ILogicalFont getFontByName(RenderingContext rc, ObjectWithAttributes source, 
                                                                                                    string font_name)
		{
			// remove any surrounding quotes
            if(font_name != null && font_name.Length > 0)
            {
                char char_string = font_name[0];
                if(char_string == '"' || char_string == '\'')
                {
                    font_name = font_name.Substring(1,font_name.Length-1);
                }
                if(font_name.Length > 0)
                {
                    char_string = font_name[font_name.Length-1];
                    if(char_string == '"' || char_string == '\'')
                    {
                        font_name = font_name.Substring(0,font_name.Length-1);
                    }
                }
            }

			String weight = source.get(Ids.FONT_WEIGHT).getString(source);
			String style = source.get(Ids.FONT_STYLE).getString(source);
			string combined = font_name + "+" + weight + "+" + style;
			// The original-case name is kept so loaded fonts can be given it through
			// setWindowsName.
			string windowsName = font_name;
			combined = combined.ToLower();
			font_name = font_name.ToLower();

			// is font in documentFonts?
			ILogicalFont result = (ILogicalFont)_documentFonts[combined];
			if (null != result) 
			{
				return result;
			}
			// The loaders also store their result under this second key whenever it differs from
			// combined.
			string combinedBeforeSubstitution = combined;
			FontDatabase db = m_fontFinder.getDB();
			FontDatabaseMatchResult dbMatch = db.getBestMatch(font_name,weight,style);

			// With no database match, the Helvetica variant is picked by exact string comparison,
			// so a weight of "700" yields plain HELVETICA. The choice is cached under the key, so
			// the warning is logged once per key.
			if(null == dbMatch)
			{
				Logger.getLogger().warning("no font found for name='" + font_name + "' weight='" + weight + "' style='" + style + "'");
                if ("bold".Equals(weight) && "italic".Equals(style))
                {
                    result = HELVETICABOLDITALIC;
                }
                else if ("bold".Equals(weight))
                {
                    result = HELVETICABOLD;
                }
                else if ("italic".Equals(style))
                {
                    result = HELVETICAITALIC;
                }
                else
                {
                    result = HELVETICA;
                }
				_documentFonts[combined] = result;
				return result;
			}
            FontDatabaseEntry resultEntry = dbMatch.entry;

			// Built-in entries already carry a ready font object, which is cached directly.
			if(resultEntry.type == font_type.builtin)
			{
				_documentFonts[combined] = resultEntry.logical;
                return resultEntry.logical;
			}
			else if(resultEntry.type == font_type.callback_truetype ||
				resultEntry.type == font_type.callback_type1)
			{
				// Without a callback only a warning is logged and result stays null, so the
				// Helvetica substitution further down applies and is cached.
				IFontCallback callback = rc.getFontCallback();
				if(null == callback)
				{
					Logger.getLogger().warning("font callback function not defined");
				}
				else
				{
                    // TrueType callback entries go through the same loader as file fonts;
                    // makeTTFont substitutes the callback identifier for a missing filename.
                    if (resultEntry.type == font_type.callback_truetype)
                    {
                        result = this.loadTrueTypeFont(rc, dbMatch, resultEntry, font_name, style, combined, windowsName, combinedBeforeSubstitution);
                    }

                    if(resultEntry.type == font_type.callback_type1)
                    {
                        // This path returns without caching, so the message is logged again on
                        // every lookup of the same key.
                        Logger.getLogger().info("Callbacks for type 1 fonts are not implemented");
                        return HELVETICA;
                    }
				}
			}

			// Font bytes held in memory; makeTTFont gives the entry a generated filename so it can
			// still be cached by file.
			if(resultEntry.type == font_type.truetype_from_memory)
			{
				result = this.loadTrueTypeFont(rc, dbMatch, resultEntry, font_name, style, combined, windowsName, combinedBeforeSubstitution);
			}

			if(resultEntry.type == font_type.truetype)
			{
				result = this.loadTrueTypeFont(rc, dbMatch, resultEntry, font_name, style, combined, windowsName, combinedBeforeSubstitution);
			}
			else if(resultEntry.type == font_type.type1)
			{
				result = this.LoadType1Font(rc, dbMatch, resultEntry, font_name, style, combined, windowsName, combinedBeforeSubstitution);
			}

			// Entry types not handled above, and callbacks that are missing, leave result null;
			// Helvetica is then cached under both keys.
			if(null == result)
			{
				result = FontFactory.HELVETICA;
				
				_documentFonts[combined] = result;

				if(!combined.Equals(combinedBeforeSubstitution))
				{
					_documentFonts[combinedBeforeSubstitution] = result;
				}
			}

			if(null != result)
			{
				return result;
			}

			ILogicalFont ret = null;

			if(null != font_name)
			{
				font_name = font_name.Trim();
			}

			if((null == font_name) || (0 == font_name.Length))
			{
                Logger.getLogger().warning("Empty or null font-name using " + _fallback.getBaseFont());

				ret = _fallback;
			}
			else
			{
				ret = (ILogicalFont)_documentFonts[font_name.ToLower()];

				if(null == ret)
				{
					if(!_suppressUsedButNotDefinedMessage)
					{
                        Logger.getLogger().warning("Font " + font_name + " cannot be found, using " + _fallback.getBaseFont());
					}
					ret = _fallback;
					_documentFonts[font_name.ToLower()] = ret;

				}
			}

			return ret;
		}

		/// <summary>
		/// When the match asks for fake bold, this loads or reuses the regular face under fontName
		/// + "+normal+" + style and wraps it in a BoldFontShim cached under combined. For example,
		/// "arial+bold+normal" with only a regular file becomes a shim over "arial+normal+normal".
		/// Otherwise makeTTFont loads the font under combined, and the cache is read back because
		/// makeTTFont returns nothing.
		/// </summary>
		private ILogicalFont loadTrueTypeFont(
											RenderingContext rc, 
											FontDatabaseMatchResult result, 
											FontDatabaseEntry entry, 
											string fontName, 
											string fontStyle, 
											string combined, 
											string windowsName, 
											string combinedBeforeSubstitution)
		{
			if(null != result && result.useFakeBold)
			{
				string key;
				ILogicalFont base_;
				key = fontName + "+normal+" + fontStyle;
				base_ = (ILogicalFont)_documentFonts[key];
				if(null == base_ )
				{
					makeTTFont(rc,entry,key,true,windowsName,entry.truetype_collection_index);
					base_ = (ILogicalFont)_documentFonts[key];
				}
				// If the base face is still missing, for instance because makeTTFont returned
				// early without a filename, control falls through to a normal load under combined.
				if(null != base_ )
				{
					BoldFontShim fakeBold = new BoldFontShim(base_);
					_documentFonts[combined] = fakeBold;
					return fakeBold;
				}
			}
			ILogicalFont  ttf = null;
			try
			{
                bool unicode = true;
                makeTTFont(rc,entry,combined,unicode,windowsName,entry.truetype_collection_index);
				ttf = (ILogicalFont)_documentFonts[combined];
				// Also registers the font under the key from before substitution so both spellings
				// hit the cache next time.
				if(null != ttf && (!(combined.Equals(combinedBeforeSubstitution))))
				{
					_documentFonts[combinedBeforeSubstitution] = ttf;
				}
			}
			catch(System.Exception)
			{
                ttf = HELVETICA;
				_documentFonts[combined] = ttf;
				if(!(combined.Equals(combinedBeforeSubstitution)))
				{
					_documentFonts[combinedBeforeSubstitution] = HELVETICA;
				}
			}
			// makeTTFont returns early without caching anything when there is no filename, leaving
			// ttf null here.
			if(null == ttf)
			{
				ttf = HELVETICA;
				_documentFonts[combined] = ttf;
                if (!(combined.Equals(combinedBeforeSubstitution)))
                {
                    _documentFonts[combinedBeforeSubstitution] = ttf;
                }
			}
			return ttf;
		}
        /// <summary>
        /// Gives the entry a filename to act as its cache identity, reuses an already-parsed font
        /// for the same file and collection index, and otherwise parses the font and caches it
        /// under both the lowercased name and the file key. The filename is written back into
        /// entry, so later calls for the same entry reuse the same identity.
        /// </summary>
        public void makeTTFont(RenderingContext rc, FontDatabaseEntry entry, string name, bool unicode, string windowsName, int ttc_collection_index)
        {
            if (entry.type == font_type.truetype_from_memory)
            {
                if (null == entry.filename || entry.filename.Length == 0)
                {
                    // A new GUID makes each in-memory entry a distinct cache identity; it is
                    // generated only once because it is stored on the entry.
                    entry.filename = System.Guid.NewGuid().ToString();
                }
            }
            else if (entry.type == font_type.callback_truetype || entry.type == font_type.callback_type1)
            {
                if (null == entry.filename || entry.filename == "")
                {
                    if (entry.callback_identifier != "")
                    {
                        entry.filename = entry.callback_identifier;
                    }
                }
            }
            // Nothing is cached in this case; callers then see null in _documentFonts.
            if (null == entry.filename || null == name)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(entry.filename).Append("-true-").Append(unicode);
            // The collection index is part of the key because one .ttc file holds several faces.
            ILogicalFont tryMe = (ILogicalFont)_truetype_fonts_by_filename[entry.filename + "#" + ttc_collection_index];
            if (tryMe != null)
            {
                // Two different font names point to the same TTF
                this._documentFonts[name.ToLower()] = tryMe;
                return;
            }
            TTFFileReader parser = new TTFFileReader();
            try
            {
                // In-memory entries are parsed from entry.font_data; every other type is parsed
                // from the path in entry.filename.
                if (entry.type == font_type.truetype_from_memory)
                {
                    parser.load(rc, entry.font_data, ttc_collection_index);
                }
                else
                {
                    parser.Load(rc, entry.filename, ttc_collection_index);
                }
                ILogicalFont retMe = parser.makeUnicodeFont(rc);
                if (null != retMe)
                {
                    retMe.canSubset(rc.Settings.SubsetFonts);
                    sb.Length = 0;
                    // Produces names such as "F-0" and "F-1", taken from the counter shared with
                    // Type1 fonts.
                    sb.Append("F-").Append(this._fontNumberSource++);
                    retMe.setUniqueName(sb.ToString());
                    retMe.setWindowsName(windowsName);
                    this._documentFonts[name.ToLower()] = retMe;
                    this._truetype_fonts_by_filename[entry.filename + "#" + ttc_collection_index] = retMe;
                }
            }
            catch (IbexException e)
            {
                Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + entry.filename + " using " + _fallback.getBaseFont(), e);
                this._documentFonts[name.ToLower()] = this._fallback;
            }
            catch (Exception e)
            {
                Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + entry.filename + " using " + _fallback.getBaseFont(), e);
                this._documentFonts[name.ToLower()] = this._fallback;
            }
        }

		/// <summary>
		/// Always returns HELVETICA, whatever _fallback holds.
		/// </summary>
		public static ILogicalFont getFallback_DEP(){
            return HELVETICA;
        }
        /// <summary>
        /// Follows the same steps as loadTrueTypeFont, including fake bold over the "+normal+" key
        /// and Helvetica on exceptions or a null result, but passes the entry's .pfb and .pfm paths
        /// to makeType1Font.
        /// </summary>
        private ILogicalFont LoadType1Font(RenderingContext rc, FontDatabaseMatchResult result, FontDatabaseEntry entry, string fontName, string fontStyle, string combined, string windowsName, string combinedBeforeSubstitution)
        {
            if (null != result && result.useFakeBold)
            {
                string key;
                ILogicalFont base_;
                key = fontName + "+normal+" + fontStyle;
                base_ = (ILogicalFont)_documentFonts[key];
                if (null == base_)
                {
                    makeType1Font(rc, key, entry.filename, entry.filename_pfm, true, windowsName);
                    base_ = (ILogicalFont)_documentFonts[key];
                }
                if (null != base_)
                {
                    BoldFontShim fakeBold = new BoldFontShim(base_);
                    _documentFonts[combined] = fakeBold;
                    return fakeBold;
                }
            }

            ILogicalFont pfb = null;
            try
            {
                bool unicode = true;
                makeType1Font(rc, combined, entry.filename, entry.filename_pfm, unicode, windowsName);
                pfb = (ILogicalFont)_documentFonts[combined];
                if (null != pfb && (!(combined.Equals(combinedBeforeSubstitution))))
                {
                    _documentFonts[combinedBeforeSubstitution] = pfb;
                }
            }
            catch (System.Exception)
            {
                pfb = HELVETICA;
                _documentFonts[combined] = pfb;
                if (!(combined.Equals(combinedBeforeSubstitution)))
                {
                    _documentFonts[combinedBeforeSubstitution] = HELVETICA;
                }
            }
            if (null == pfb)
            {
                pfb = HELVETICA;
                _documentFonts[combined] = pfb;
                if (!(combined.Equals(combinedBeforeSubstitution)))
                {
                    _documentFonts[combinedBeforeSubstitution] = pfb;
                }
            }
            return pfb;
        }

        /// <summary>
        /// Requires both file paths and a name; otherwise it returns without caching. Reuse is
        /// keyed by the .pfm path alone, and a newly parsed font is stored under the lowercased
        /// name and that path.
        /// </summary>
        public void makeType1Font(RenderingContext rc, string name, string filename_pfb, string filename_pfm, bool unicode, string windowsName)
        {
            if (!(null != filename_pfb && null != filename_pfm)||null == name)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(filename_pfb).Append("-true-").Append(unicode);
            ILogicalFont tryMe = (ILogicalFont)this._type1fontsByFileName[filename_pfm];
            if (tryMe != null)
            {
                this._documentFonts[name.ToLower()] = tryMe;
                return;
            }
            Type1FileReader parser = new Type1FileReader();
            try
            {
                parser.load(rc, filename_pfb, filename_pfm);
                ILogicalFont retMe = parser.makeUnicodeFont();
                if (null != retMe)
                {
                    retMe.canSubset(rc.Settings.SubsetFonts);
                    sb.Length = 0;
                    // Type1 fonts get "Font-" names from the same counter, so the number never
                    // repeats a TrueType "F-" name.
                    sb.Append("Font-").Append(this._fontNumberSource++);
                    retMe.setUniqueName(sb.ToString());
                    retMe.setWindowsName(windowsName);
                    this._documentFonts[name.ToLower()] = retMe;
                    this._type1fontsByFileName[filename_pfm] = retMe;
                }
            }

            catch (IbexException e)
            {
                // As with TrueType, a failure caches the fallback under the name only.
                Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename_pfb + "/" + filename_pfm + " using " + this._fallback.getBaseFont(), e);
                this._documentFonts[name.ToLower()] = this._fallback;
            }
            catch (Exception e)
            {
                Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + filename_pfb + "/" + filename_pfm + " using " + _fallback.getBaseFont(), e);
                _documentFonts[name.ToLower()] = _fallback;
            }
        }

        /// <summary>
        /// Same shape as loadTrueTypeFont without the fake-bold branch: it loads under combined,
        /// mirrors the result under the key from before substitution, and substitutes Helvetica on
        /// exception or null.
        /// </summary>
        private ILogicalFont loadTrueTypeFontFromCallbackArray(RenderingContext rc, FontDatabaseMatchResult result, FontDatabaseEntry entry,string fontName, string fontStyle, string combined, string windowsName, string combinedBeforeSubstitution,byte[] callbackArray)
        {
            ILogicalFont ttf = null;
            try
            {
                bool unicode = true;
                makeTTFontFromCallbackArray(rc, combined, unicode, windowsName, entry.truetype_collection_index, entry.callback_identifier, callbackArray);
                ttf = (ILogicalFont)_documentFonts[combined];
                if (null != ttf && (!(combined.Equals(combinedBeforeSubstitution))))
                {
                    _documentFonts[combinedBeforeSubstitution] = ttf;
                }
            }
            catch (System.Exception)
            {
                ttf = HELVETICA;
                _documentFonts[combined] = ttf;
                if (!(combined.Equals(combinedBeforeSubstitution)))
                {
                    _documentFonts[combinedBeforeSubstitution] = HELVETICA;
                }
            }
            if (null == ttf)
            {
                ttf = HELVETICA;
                _documentFonts[combined] = ttf;
                if (!(combined.Equals(combinedBeforeSubstitution)))
                {
                    _documentFonts[combinedBeforeSubstitution] = ttf;
                }
            }
            return ttf;
        }

        /// <summary>
        /// Reuse and caching are keyed by callback_identifier alone, with no collection index, and
        /// the font is parsed through Load with that identifier as its path argument.
        /// </summary>
        public void makeTTFontFromCallbackArray(RenderingContext rc, string name, bool unicode, string windowsName, int ttc_collection_index, string callback_identifier, byte[] callbackArray)
        {
            ILogicalFont tryMe = (ILogicalFont)this._truetype_fonts_by_filename[callback_identifier];
            if (tryMe != null)
            {
                // Two different font names point to the same TTF
                this._documentFonts[name.ToLower()] = tryMe;
                return;
            }
            TTFFileReader parser = new TTFFileReader();
            try
            {
                parser.Load(rc, callback_identifier, ttc_collection_index);
                ILogicalFont retMe = parser.makeUnicodeFont(rc);
                if (null != retMe)
                {
                    retMe.canSubset(rc.Settings.SubsetFonts);

                    StringBuilder sb = new StringBuilder();
                    sb.Length = 0;
                    sb.Append("F-").Append(this._fontNumberSource++);
                    retMe.setUniqueName(sb.ToString());
                    retMe.setWindowsName(windowsName);
                    this._documentFonts[name.ToLower()] = retMe;
                    this._truetype_fonts_by_filename[callback_identifier] = retMe;
                }
            }

            catch (IbexException e)
            {
                Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + callback_identifier + " using " + this._fallback.getBaseFont(), e);
                this._documentFonts[name.ToLower()] = this._fallback;
            }
            catch (Exception e)
            {
                Logger.getLogger().warning("Failed to load truetype font " + name + " from file " + callback_identifier + " using " + _fallback.getBaseFont(), e);
                _documentFonts[name.ToLower()] = _fallback;
            }

        }
	}
}
