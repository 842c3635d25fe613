/*
 * Defines property classes and the expanders that turn shorthand attribute strings (font,
 * background, background-position, border) into separate properties on a container. Every expander
 * writes through setAttributeIfNotAlreadySet, which stores a property only when none exists or
 * when the existing one belongs to a lower precision level, and tags the new property with its
 * level. An expander can be made to write at a level set by its caller until restorePrecisionLevel
 * is called; the border expander does this when it runs each side's expander. Font strings go
 * through a shared parser that caches results per input string and exposes them through getters,
 * so a parse must come before the reads that depend on it.
 */
namespace ibex4.properties.generated
{
	using ibex4;
	using ibex4.properties;
	using ibex4.properties.shorthand;
	using ibex4.properties.compound;
	using ibex4.properties.special;
	using ibex4.constants;
	using ibex4.fonts;
	using ibex4.formattingobjects;
	using ibex4.logging;
	using ibex4.collections;
	using ibex4.logical;
	using ibex4.exceptions;
	using ibex4.renderer;
	using ibex4.utils;
	/// <summary>
	/// String property with id 341; initialise and the static getDefault both yield "auto", so a
	/// fresh instance and the reported default agree.
	/// </summary>
	internal class BorderAfterBreakProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "border-after-break";
		}
		public override short getId()
		{
			return 341;
		}
		/// <summary>
		/// Stores the initial value through setSpecified, the same path a value written in the
		/// document takes, so later reads treat it like any specified string.
		/// </summary>
		public override void  initialise(RenderingContext rc)
		{
			setSpecified(rc, "auto");
		}
		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}
		public override string getName()
		{
			return getPropertyName();
		}
		public BorderAfterBreakProperty(RenderingContext rc):base(rc)
		{
		}
	}
	/// <summary>
	/// Same pattern as the after-break class, with id 342 and initial value "auto".
	/// </summary>
	internal class BorderStartBreakProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "border-start-break";
		}
		public override short getId()
		{
			return 342;
		}
		public override void  initialise(RenderingContext rc)
		{
			setSpecified(rc, "auto");
		}
		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}
		public override string getName()
		{
			return getPropertyName();
		}
		public BorderStartBreakProperty(RenderingContext rc):base(rc)
		{
		}
	}
	/// <summary>
	/// Same pattern again, with id 343 and initial value "auto".
	/// </summary>
	internal class BorderEndBreakProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "border-end-break";
		}
		public override short getId()
		{
			return 343;
		}
		public override void  initialise(RenderingContext rc)
		{
			setSpecified(rc, "auto");
		}
		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}
		public override string getName()
		{
			return getPropertyName();
		}
		public BorderEndBreakProperty(RenderingContext rc):base(rc)
		{
		}
	}
}
namespace ibex4.properties.shorthand
{
	using ibex4;
	using ibex4.properties.compound;
	using ibex4.properties;
	using ibex4.exceptions;
	using ibex4.renderer;
	using ibex4.logical;
	using ibex4.utils;
	using ibex4.collections;
	using ibex4.constants;
	/// <summary>
	/// Base for shorthand expanders: a subclass parses the specified string in createRealProperties
	/// and calls setAttributeIfNotAlreadySet once per real property it derives. The instance also
	/// carries an optional override level that replaces the level every such call passes in.
	/// </summary>
	internal abstract class ShortHandPropertyExpander
	{
		/// <summary>
		/// Used only while _precisionLevelIsOverridden is true; after restorePrecisionLevel the old
		/// value stays here but is ignored.
		/// </summary>
		private short _overridePrecisionLevel;
		private bool _precisionLevelIsOverridden = false;
		
		public abstract string getName();
		public abstract void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, string specified);
		
		/// <summary>
		/// Writes the value under the relative id and, unless absoluteId is 0, under the absolute
		/// id too; each id is checked on its own, so one may be written while the other keeps an
		/// existing value.
		/// </summary>
		protected void  setAttributeIfNotAlreadySet(RenderingContext rc, ObjectWithAttributes container, short relativeId, short absoluteId, string value, short precisionLevel)
		{
			setAttributeIfNotAlreadySet(rc, container, relativeId, value, precisionLevel);
			if (absoluteId != 0)
			{
				setAttributeIfNotAlreadySet(rc, container, absoluteId, value, precisionLevel);
			}
		}

		/// <summary>
		/// A null value or container makes this a no-op, which lets expanders pass parser results
		/// that may be null without checking them first.
		/// </summary>
		protected void  setAttributeIfNotAlreadySet(RenderingContext rc, ObjectWithAttributes container, short id, string value, short precisionLevel)
		{
			if (value == null || container == null)
			{
				// Nothing to do
				return;
			}
			
			// The effective level: the caller's level, or the override level while one is active;
			// it decides both whether to write and how the new property is tagged.
			short overRiddenPrecisionLevel = precisionLevel;
			if (_precisionLevelIsOverridden)
			{
				overRiddenPrecisionLevel = _overridePrecisionLevel;
			}
			bool doweSetp = false;
			
			// does this object contain a value for the property at all?
			if (!container.GetHasProperty(id))
			{
				doweSetp = true;
			}
			else // or at a lower precision level?
			{
				// An existing property is replaced only when its createdByLowerPrecisionLevel
				// check returns true for the effective level; otherwise the value already present
				// wins.
				Property p = (Property) container.get(id);
				if (p.createdByLowerPrecisionLevel(overRiddenPrecisionLevel))
				{
					doweSetp = true;
				}
			}
			if (doweSetp)
			{
				// The factory may return null, and then nothing is added and any existing property
				// stays.
				Property newProp = rc.getFactory().make(id, value, overRiddenPrecisionLevel);
				
				if (newProp != null)
				{
					
					// The property is tagged with the level that created it, so a later expansion
					// on the same container can compare its own level with this one.
					newProp.setCreatedByShorthandLevel(overRiddenPrecisionLevel);
					container.addProperty(id, newProp);
				}
			}
		}

		// ________________________________________________________________________________________ OverRiddenPrecisionLevel

		public  void  overridePrecisionLevel(short newlevel)
		{
			_overridePrecisionLevel = newlevel;
			_precisionLevelIsOverridden = true;
		}

		/// <summary>
		/// Only clears the flag; the stored override value is left in place but no longer read.
		/// </summary>
		public  void  restorePrecisionLevel()
		{
			_precisionLevelIsOverridden = false;
		}
	}
}
namespace ibex4.properties.special
{
	using ibex4;
	using ibex4.collections;
	using ibex4.constants;
	using ibex4.exceptions;
	using ibex4.renderer;
	/// <summary>
	/// Carries only its name; it does not override initialise, so it starts with whatever state the
	/// base Property constructor leaves.
	/// </summary>
	internal class xmlns_fo_Property:Property
	{
		public xmlns_fo_Property(RenderingContext rc):base(rc)
		{
		}
		public static string getPropertyName()
		{
			return "xmlns:fo";
		}
		public override string getName()
		{
			return getPropertyName();
		}
	}

	
	/// <summary>
	/// The number type is set in the constructor, before initialise stores the starting value "0".
	/// </summary>
	internal class PriorityProperty:Property
	{
		public PriorityProperty(RenderingContext rc):base(rc)
		{
			_type = ePropertyType.number;
		}
		public static string getPropertyName()
		{
			return "priority";
		}
		public override string getName()
		{
			return getPropertyName();
		}
		public override void  initialise(RenderingContext rc)
		{
			setSpecified(rc, "0");
		}
	}
	
	/// <summary>
	/// The starting value is the bare string "100"; how it is read depends on the base Property.
	/// </summary>
	internal class UnderlineHeightProperty:Property
	{
		public UnderlineHeightProperty(RenderingContext rc):base(rc)
		{
		}
		public static string getPropertyName()
		{
			return "underline-height";
		}
		public override string getName()
		{
			return getPropertyName();
		}
		public override void  initialise(RenderingContext rc)
		{
			setSpecified(rc, "100");
		}
	}
	
	/// <summary>
	/// Starts from the bare string "600", read the same way as the underline-height value.
	/// </summary>
	internal class UnderlineOffsetProperty:Property
	{
		public UnderlineOffsetProperty(RenderingContext rc):base(rc)
		{
		}
		public static string getPropertyName()
		{
			return "underline-offset";
		}
		public override string getName()
		{
			return getPropertyName();
		}
		public override void  initialise(RenderingContext rc)
		{
			setSpecified(rc, "600");
		}
	}
}
namespace ibex4.properties.shorthand
{
	using ibex4;
	using ibex4.properties;
	using ibex4.constants;
	using ibex4.exceptions;
	using ibex4.logging;
	using ibex4.renderer;
	using ibex4.logical;
	/// <summary>
	/// Logs a severe message with the expander's name and creates no properties, so the container
	/// keeps whatever it already had.
	/// </summary>
	internal abstract class UnimplementedShortHandProperty:ShortHandPropertyExpander
	{
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, string font)
		{
			Logger.getLogger().severe("The shorthand property handler '" + getName() + "' is not implemented");
		}
	}
}
namespace ibex4.properties.shorthand
{
	using ibex4;
	using ibex4.constants;
	using ibex4.exceptions;
	using ibex4.renderer;
	using ibex4.fonts;
	using ibex4.properties;
	using ibex4.properties.compound;
	using ibex4.properties.generated;
	using ibex4.logical;
	/// <summary>
	/// Expands the font shorthand into family, size, style, weight, variant and line-height, all at
	/// the FONT precision level.
	/// </summary>
	internal class FontProperty:ShortHandPropertyExpander
	{
		public override string getName()
		{
			return getPropertyName();
		}
		public static string getPropertyName()
		{
			return "font";
		}
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, string font)
		{
			// The parser comes from the rendering context and keeps its results in fields, so the
			// six getter calls below must follow this parse with no other parse in between.
			FontParser parser = rc.getFontParser();
			parser.parseFontAttribute(rc, font);
			
			setAttributeIfNotAlreadySet(rc, container, Ids.FONT_FAMILY, parser.getFamily(), PrecisionLevels.FONT);
			setAttributeIfNotAlreadySet(rc, container, Ids.FONT_SIZE, parser.getSize(), PrecisionLevels.FONT);
			setAttributeIfNotAlreadySet(rc, container, Ids.FONT_STYLE, parser.getStyle(), PrecisionLevels.FONT);
			setAttributeIfNotAlreadySet(rc, container, Ids.FONT_WEIGHT, parser.getWeight(), PrecisionLevels.FONT);
			setAttributeIfNotAlreadySet(rc, container, Ids.FONT_VARIANT, parser.getVariant(), PrecisionLevels.FONT);
			// The line height is null when the string had no "/value" part, and then
			// setAttributeIfNotAlreadySet skips it and any existing line-height stays.
			setAttributeIfNotAlreadySet(rc, container, Ids.LINE_HEIGHT, parser.getLineHeight(), PrecisionLevels.FONT);
		}
	}
}
namespace ibex4.fonts
{
	using ibex4;
	using ibex4.regularex;
	using ibex4.collections;
	using ibex4.exceptions;
	using ibex4.logging;
	using ibex4.renderer;
	using ibex4.formattingobjects;
	using ibex4.properties;
	using ibex4.properties.generated;
	/// <summary>
	/// Parses a font shorthand into separate fields and caches each result by its input string; a
	/// caller runs parseFontAttribute and then reads the fields through the getters.
	/// </summary>
	internal class FontParser
	{
		/// <summary>
		/// Maps the raw font string to a FontParserResult, so an identical string is tokenised only
		/// once per parser instance.
		/// </summary>
		private ExtendedMap<object, object> _parseCache = new ExtendedMap<object, object>();
		private string _size;
		private string _font;
		private string _family;
		private string _selectionStrategy;
		private string _sizeAdjust;
		private string _stretch;
		private string _style;
		private string _variant;
		private string _weight;
		private string _lineHeight;
		
		public string getSize()
		{
			return _size;
		}
		public string getFamily()
		{
			return _family;
		}
		public string getSelectionStrategy()
		{
			return _selectionStrategy;
		}
		public string getSizeAdjust()
		{
			return _sizeAdjust;
		}
		public string getStretch()
		{
			return _stretch;
		}
		public string getStyle()
		{
			return _style;
		}
		public string getVariant()
		{
			return _variant;
		}
		public string getLineHeight()
		{
			return _lineHeight;
		}
		public string getWeight()
		{
			return _weight;
		}
		/// <summary>
		/// On a cache hit the stored fields are copied; on a miss the string is split into tokens,
		/// the first size-like token splits them into a part before and a part after, and the
		/// result is cached. For example, "bold italic 12pt/14pt Arial" gives weight "bold", style
		/// "italic", size "12pt", line height "14pt" and family "Arial".
		/// </summary>
		public void  parseFontAttribute(RenderingContext rc, string font)
		{
			FontParserResult fpr = (FontParserResult) _parseCache[font];
			if (fpr != null)
			{
				// The hit path resets selection strategy and size-adjust to their defaults and
				// stretch to null, since these are not stored in the cached result.
				_selectionStrategy = FontSelectionStrategyProperty.getDefault(rc);
				_sizeAdjust = FontSizeAdjustProperty.getDefault(rc);
				_stretch = null;
				_size = fpr.size;
				_family = fpr.family;
				_style = fpr.style;
				_variant = fpr.variant;
				_weight = fpr.weight;
				_lineHeight = fpr.lineHeight;
			}
			else
			{
				
				// The miss path starts from each property's default, so any field no token sets
				// keeps that default; line height starts null.
				_font = font;
				_size = FontSizeProperty.getDefault(rc);
				_family = FontFamilyProperty.getDefault(rc);
				_style = FontStyleProperty.getDefault(rc);
				_variant = FontVariantProperty.getDefault(rc);
				_weight = FontWeightProperty.getDefault(rc);
				_lineHeight = null;
				
				// Each token is either an unquoted run (optional leading "/", letters, digits,
				// underscore, dot, hyphen and a further character range, optional trailing "%") or
				// the content of a double- or single-quoted string. Because "/" is allowed only at
				// the start, "12pt/14pt" splits into "12pt" and "/14pt".
				RegexWrapper regexValues = rc.getRegexWrapperFactory().make("(/?[a-z_\u4e00-\u9fff\\.\\-A-Z0-9]+%?)|(?:\"(.*)\")|(?:'(.*)')");
				RegexResult rest = regexValues.execute(_font);
				System.Collections.ArrayList strings = new System.Collections.ArrayList();
				for (int i = 0; i < rest.matchCount(); i++)
				{
					// Skip the whole of the match as groups split the input string  
					for (int j = 1; j < rest.groupCount(i); j++)
					{
						string thematch = rest.value(i, j);
						if (thematch != null && thematch.Length > 0)
						{
							// A token that appears twice is kept once, at the position of its
							// first appearance.
							if (!strings.Contains(thematch))
							{
								strings.Add(thematch);
							}
						}
					}
				}
				
				System.Collections.ArrayList invalid = new System.Collections.ArrayList();
				
				// Size accepts keywords, em/pt/pc lengths, percentages, bare integers and decimal
				// points such as "10.5pt".
				RegexWrapper regexSize = rc.getRegexWrapperFactory().make("^xx\\-small$|^x\\-small$|^small$|^medium$|^large$|^x\\-large$|^xx\\-large$|^larger$|^smaller$|^\\d+em$|^\\d+pt$|^\\d+pc$|^\\d+%|^\\d+$|^[\\d|\\.]+pt$");
				RegexWrapper regexLineHeight = rc.getRegexWrapperFactory().make("^/\\d+pt|^/\\d+%");
				RegexWrapper regexStyle = rc.getRegexWrapperFactory().make("^oblique$|^italic$|^backslant$|^roman$");
				RegexWrapper regexVariant = rc.getRegexWrapperFactory().make("^small-caps$");
				RegexWrapper regexWeight = rc.getRegexWrapperFactory().make("^bold$|^bolder$|^lighter$|^100$|^200$|^300$|^400$|^500$|^600$|^700$|^800$|900$|^inherit$");
				
				string[] arr = (string[]) strings.ToArray(typeof(string));
				int sizeFound = - 1;
				// The first token that looks like a size is taken as the size; its index splits
				// the tokens into style/variant/weight words before it and line-height/family
				// tokens after it.
				for (int i = 0; i < arr.Length; i++)
				{
					if (regexSize.getIsMatch((string) arr[i]))
					{
						sizeFound = i;
						_size = (string) arr[i];
						break;
					}
				}
				
				// With no size, sizeFound stays -1, so the next loop runs zero times and the one
				// after it starts at index 0, treating every token as line height or family.
				if (sizeFound == - 1)
				{
					Logger.getLogger().warning("could not find a font size in value '" + _font + "', using 12pt");
					_size = "12pt";
				}
				
				// Before the size, "normal" is skipped; a token may match more than one of
				// variant, style and weight and set each of them; a token matching none is
				// collected for a warning.
				for (int i = 0; i < sizeFound; i++)
				{
					int identified = 0;
					string s = (string) arr[i];
					if ("normal".Equals(s))
					{
						continue;
					}
					if (i == sizeFound)
					{
						continue;
					}
					else if (regexVariant.getIsMatch(s))
					{
						_variant = s;
						identified++;
					}
					
					if (regexStyle.getIsMatch(s))
					{
						_style = s;
						identified++;
					}
					
					if (regexWeight.getIsMatch(s))
					{
						_weight = s;
						identified++;
					}
					
					if (identified == 0)
					{
						invalid.Add(s);
					}
					else if (identified > 1)
					{
						continue;
					}
				}
				
				// These tokens only cause warnings; they do not become part of the family.
				foreach (string s in invalid)
				{
					Logger.getLogger().warning("problem parsing font attribute '" + _font + "' did not understand the value '" + ((string) s) + "'");
				}
				
				invalid.Clear();
				// After the size, a token like "/14pt" or "/120%" becomes the line height with its
				// slash removed ("14pt"); every other token is kept as a family name.
				for (int i = sizeFound + 1; i < arr.Length; i++)
				{
					string s = (string) arr[i];
					if (regexLineHeight.getIsMatch(s))
					{
						_lineHeight = s.Substring(1);
					}
					else
					{
						invalid.Add(s);
					}
				}
				
				// Family names are joined with commas in token order, e.g. "12pt Arial 'Times New
				// Roman'" gives "Arial,Times New Roman", with the quotes removed by the tokenizer.
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (string s in invalid)
				{
					if (sb.Length > 0)
					{
						sb.Append(",");
					}
					sb.Append(s);
				}
				_family = sb.ToString();
				
				// When no family token follows the size, the family becomes "helvetica".
				if (_family == null || _family.Length == 0)
				{
					Logger.getLogger().warning("Cannot find font family in '" + _font + "' using Helvetica");
					_family = "helvetica";
				}
				
				// Only size, family, style, variant, weight and line height are cached; a later
				// call with the same string is found in the cache first, so Add is never reached
				// twice for one key.
				fpr = new FontParserResult();
				fpr.weight = _weight;
				fpr.family = _family;
				fpr.size = _size;
				fpr.style = _style;
				fpr.variant = _variant;
				fpr.lineHeight = _lineHeight;
				_parseCache.Add(font, fpr);
			}
		}
		
		/// <summary>
		/// Returns the static map itself, so a change made through it is seen by every caller.
		/// </summary>
		public static ExtendedMap<object, object> getStandardFontNameSubtitutions()
		{
			return _standardNameSubstitutions;
		}
		private static ExtendedMap<object, object> _standardNameSubstitutions = new ExtendedMap<object, object>();
	}
}
namespace ibex4.properties.compound
{
	using ibex4;
	using ibex4.properties.generated;
	using ibex4.exceptions;
	using ibex4.renderer;
	using ibex4.constants;
	using ibex4.properties;
	/// <summary>
	/// Compound space value holding minimum, optimum and maximum sub-properties plus retain
	/// (conditionality) and precedence; a single specified value is copied into the three lengths.
	/// </summary>
	internal abstract class Space:Property
	{
		private SpaceMinimumProperty _minimum;
		private SpaceMaximumProperty _maximum;
		private SpaceOptimumProperty _optimum;
		private SpaceRetainProperty _conditionality;
		private SpacePrecedenceProperty _precedence;

		/// <summary>
		/// Minimum, maximum and optimum get the percentage reference before initialise, so their
		/// starting values are read against it; retain and precedence take none.
		/// </summary>
		public Space(RenderingContext rc, ePercentRefersTo refers):base(rc)
		{
			_minimum = new SpaceMinimumProperty(rc);
			_minimum.setRefersTo(refers);
			_minimum.initialise(rc);
			
			_maximum = new SpaceMaximumProperty(rc);
			_maximum.setRefersTo(refers);
			_maximum.initialise(rc);
			
			_optimum = new SpaceOptimumProperty(rc);
			_optimum.setRefersTo(refers);
			_optimum.initialise(rc);
			
			_conditionality = new SpaceRetainProperty(rc);
			_conditionality.initialise(rc);
			
			_precedence = new SpacePrecedenceProperty(rc);
			_precedence.initialise(rc);
		}
		
		public Property getMimimum()
		{
			return _minimum;
		}
		public Property getMaximum()
		{
			return _maximum;
		}
		public Property getOptimum()
		{
			return _optimum;
		}
		
		/// <summary>
		/// Maps component ids to sub-properties: 285 minimum, 286 maximum, 287 optimum, 288 retain,
		/// 189 precedence; any other id throws an IbexException.
		/// </summary>
		public override Property get(short id)
		{
			switch (id)
			{
				
				case 285: 
					return _minimum;
				
				case 286: 
					return _maximum;
				
				case 287: 
					return _optimum;
				
				case 288: 
					return _conditionality;
				
				case 189: 
					return _precedence;

				default: 
					throw new IbexException("No such attribute '" + id + "'");
			}
		}

		/// <summary>
		/// A plain value such as "6pt" is stored on this property and on minimum, optimum and
		/// maximum alike; conditionality and precedence keep their initial values.
		/// </summary>
		public override  void  setSpecified(RenderingContext rc, string s)
		{
			base.setSpecified(rc, s);
			_minimum.setSpecified(rc, s);
			_maximum.setSpecified(rc, s);
			_optimum.setSpecified(rc, s);
		}

		/// <summary>
		/// Runs after one component was set. When the maximum was just set to a negative value
		/// while the optimum is still "0", the optimum takes the maximum: max "-6pt" with opt "0"
		/// leaves opt "-6pt". Any exception is swallowed, leaving values as they were.
		/// </summary>
		public override void  postSetSortingOfMinOptMax(RenderingContext rc, Property wasJustSet)
		{
			try
			{
				string minValue = _minimum.getString(null);
				string optValue = _optimum.getString(null);
				string maxValue = _maximum.getString(null);

				if ((System.Object) (wasJustSet) == (System.Object) (_optimum))
				{
				}
				else if ((System.Object) (wasJustSet) == (System.Object) (_maximum))
				{
					if ("0".Equals(optValue) && (maxValue != null) && maxValue.StartsWith("-"))
					{
						// Take care of negative zero type problems
						_optimum.setSpecified(rc, maxValue);
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}
namespace ibex4.properties.shorthand
{
	using ibex4;
	using ibex4.exceptions;
	using ibex4.properties.compound;
	using ibex4.properties;
	using ibex4.regularex;
	using ibex4.renderer;
	using ibex4.logging;
	using ibex4.logical;
	using ibex4.constants;
	/// <summary>
	/// Splits the background shorthand on spaces and gives each token to the first category whose
	/// pattern matches: colour, rgb-icc colour, repeat, image, attachment, and otherwise position.
	/// The matched text (group 0) is what is stored.
	/// </summary>
	internal class BackgroundProperty:ShortHandPropertyExpander
	{
		public override string getName()
		{
			return getPropertyName();
		}
		public static string getPropertyName()
		{
			return "position";
		}
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			RegexWrapperFactory fac = rc.getRegexWrapperFactory();
			// Colours are the listed names, "#" followed by hex digits, or "rgb(...)".
			RegexWrapper regexHex = fac.make("black|silver|gray|white|maroon|red|purple|fuchsia|green|lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|pink|orange|magenta|cyan|transparent|yellow|#[0-9a-fA-F]+|rgb\\(.*\\)");
			RegexWrapper regexRGB = fac.make("rgb-icc\\(.*\\)");
			RegexWrapper regexRepeat = fac.make("repeat|repeat-x|repeat-y|no-repeat");
			// An image token must be the whole "url(...)" form, with an optional quote that must
			// be closed by the same character.
			RegexWrapper regexImage = fac.make("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
			RegexWrapper regexAttachment = fac.make("scroll|fixed");
			string[] arr = RegexWrapper.Split(s, " ");
			for (int i = 0; i < arr.Length; i++)
			{
				string s2 = (string) arr[i];
				if (regexHex.getIsMatch(s2))
				{
					string res = regexHex.execute(s2).value(0, 0);
					if (res != null)
					{
						setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_COLOR, res, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexRGB.getIsMatch(s2))
				{
					string res = regexRGB.execute(s2).value(0, 0);
					if (res != null)
					{
						setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_COLOR, res, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexRepeat.getIsMatch(s2))
				{
					string res = regexRepeat.execute(s2).value(0, 0);
					if (res != null)
					{
						setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_REPEAT, res, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexImage.getIsMatch(s2))
				{
					string res = regexImage.execute(s2).value(0, 0);
					if (res != null)
					{
						setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_IMAGE, res, PrecisionLevels.BACKGROUND);
					}
				}
				else if (regexAttachment.getIsMatch(s2))
				{
					string res = regexAttachment.execute(s2).value(0, 0);
					if (res != null)
					{
						setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_ATTACHMENT, res, PrecisionLevels.BACKGROUND);
					}
				}
				else 
				{
					// Any token no other pattern claims is passed on whole as the background
					// position.
					setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION, s2, PrecisionLevels.BACKGROUND);
				}
			}
		}
	}
	
	/// <summary>
	/// Splits a background-position string into horizontal and vertical properties, testing the
	/// patterns below in order so that the first match wins; a single length or keyword gets a
	/// vertical value of "50%".
	/// </summary>
	internal class BackgroundPositionProperty:ShortHandPropertyExpander
	{
		public override string getName()
		{
			return getPropertyName();
		}
		public static string getPropertyName()
		{
			return "background-position";
		}
		
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			RegexWrapperFactory fac = rc.getRegexWrapperFactory();
			RegexWrapper regexOnlyPercent = fac.make("^(?:-?\\d+(?:\\.\\d*)?|\\.\\d+)%$");
			RegexWrapper regexTwoPercents = fac.make("^(?:-?\\d+(?:\\.\\d*)?|\\.\\d+)%\\s+(?:-?\\d+(?:\\.\\d*)?|\\.\\d+)%$");
			RegexWrapper regexOnlyAbsolute = fac.make("^(?:-?\\d+(?:\\.\\d*)?|\\.\\d+)(?:pt|mm|in|cm|px|pc|em)?$");
			RegexWrapper regexTwoAbsolute = fac.make("[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in\\s+[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in");
			RegexWrapper regexMixAbsoluteAndPercent = fac.make("[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in\\s+-?\\d+(\\.\\d*)?|\\.\\d+%");
			RegexWrapper regexMixPercentAndAbsolute = fac.make("-?\\d+(\\.\\d*)?|\\.\\d+%\\s+[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px[0-9\\.]+in");

			RegexWrapper regexTopLeft = fac.make("^top\\s+left$|^left\\s+top$");
			RegexWrapper regexleft = fac.make("^left$");
			RegexWrapper regexright = fac.make("^right$");
			RegexWrapper regexcenter = fac.make("^center$");
			RegexWrapper regextop = fac.make("^top$|^top\\s+center$|^center\\s+top$");
			RegexWrapper regexbottom = fac.make("^top\\s+bottom$|^bottom\\s+top$");
			
			RegexWrapper regexLeftCenter = fac.make("^left$|left\\s+center|center\\s+left");
			RegexWrapper regexCenterCenter = fac.make("^center$|center\\s+center");
			RegexWrapper regexRightCenter = fac.make("^right$|right\\s+center|center\\s+right");
			
			RegexWrapper regexBottomLeft = fac.make("bottom\\s+left|left\\s+bottom");
			RegexWrapper regexBottomCenter = fac.make("^bottom$|bottom\\s+center|center\\s+bottom");
			RegexWrapper regexBottomRight = fac.make("bottom\\s+right|right\\s+bottom");
			
			// A lone percentage sets the horizontal value, e.g. "25%" gives horizontal "25%" and
			// vertical "50%".
			if (regexOnlyPercent.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexTwoPercents.getIsMatch(s))
			{
				string[] arr = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, arr[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, arr[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexOnlyAbsolute.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexTwoAbsolute.getIsMatch(s))
			{
				string[] arr = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, arr[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, arr[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexMixAbsoluteAndPercent.getIsMatch(s))
			{
				string[] arr = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, arr[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, arr[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexMixPercentAndAbsolute.getIsMatch(s))
			{
				string[] arr = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, arr[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, arr[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexleft.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexright.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexcenter.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexTopLeft.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regextop.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexbottom.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
			}
			
			
			else if (regexLeftCenter.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexCenterCenter.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexRightCenter.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexBottomLeft.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexBottomCenter.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else if (regexBottomRight.getIsMatch(s))
			{
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
			}
				
			else
			{
				Logger.getLogger().warning("No match for background position '" + s + "'");
			}
		}
	}
	
	/// <summary>
	/// Expands the border shorthand by handing the same string to the left, right, top and bottom
	/// expanders in turn, each running at the BORDER precision level.
	/// </summary>
	internal class BorderProperty:ShortHandPropertyExpander
	{
		public override string getName()
		{
			return getPropertyName();
		}
		public static string getPropertyName()
		{
			return "border";
		}
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			ShortHandPropertyExpander she;
			// A side whose expander is null is skipped, and the other sides are still expanded.
			she = rc.getExpander(Ids.BORDER_LEFT);
			if (she != null)
			{
				// The override makes every property the side expander writes carry the BORDER
				// level instead of its own. The restore after the call matters because the flag
				// stays on the expander object: if that same instance were used again, it would
				// still write at BORDER level.
				she.overridePrecisionLevel(PrecisionLevels.BORDER);
				she.createRealProperties(rc, container, s);
				she.restorePrecisionLevel();
			}
			
			she = rc.getExpander(Ids.BORDER_RIGHT);
			if (she != null)
			{
				she.overridePrecisionLevel(PrecisionLevels.BORDER);
				she.createRealProperties(rc, container, s);
				she.restorePrecisionLevel();
			}
				
			she = rc.getExpander(Ids.BORDER_TOP);
			if (she != null)
			{
				she.overridePrecisionLevel(PrecisionLevels.BORDER);
				she.createRealProperties(rc, container, s);
				she.restorePrecisionLevel();
			}
				
			she = rc.getExpander(Ids.BORDER_BOTTOM);
			if (she != null)
			{
				she.overridePrecisionLevel(PrecisionLevels.BORDER);
				she.createRealProperties(rc, container, s);
				she.restorePrecisionLevel();
			}
		}
	}
}
