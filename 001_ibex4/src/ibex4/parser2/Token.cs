/*
 * Represents one lexical item of a property expression, holding its type, text, units and numeric
 * value. make classifies a raw string for ShiftReduceParser into a unit-bearing number, a scalar,
 * an operator or function token, a known name, or UNKNOWN. For some strings it looks ahead in the
 * parser or reads the property being parsed and its container. convertUnitsTo rewrites a token's
 * value into another unit, first turning a STRING token into a number by stripping a unit suffix.
 */
using System;
using ibex4.exceptions;
using ibex4.properties;
using ibex4.logical;
using ibex4.constants;
using ibex4.utils.helpers;
using ibex4.logging;
using ibex4.regularex;

namespace ibex4.parser2 
{

	#region class Token

	internal class Token 
	{
		public bool is_operand = false;
		public eTokenType type;
		public string chars;
		public eUnits units = eUnits.NONE;
		/// <summary>
		/// value is read together with units; the constructors that omit it leave it at 0.
		/// </summary>
		public float value = 0;

		#region constructor Token()

		public Token() {}
		#endregion

		#region constructor Token(eTokenType atype)

		public Token(eTokenType atype) {			
			type = atype;
		}
		#endregion

		#region constructor Token(eTokenType t, string str)

		public Token(eTokenType t, string str) {
			type = t;
			chars = str;			
		}
		#endregion

		#region constructor Token(eTokenType t,eUnits u,  string str)

		public Token(eTokenType t, eUnits u, string str) {
			type = t;
			chars = str;
			units = u;
		}
		#endregion

		#region constructor Token(eTokenType t,eUnits u,  string str, float mps)

		public Token(eTokenType t, eUnits u, string str, float mps) {
			type = t;
			units = u;
			chars = str;
			value = mps;
		}
		#endregion
		
		#region static float parseToFloat(string source)

		/// <summary>
		/// Null yields 0; otherwise the text is trimmed and lower-cased, and an unparsable string
		/// is logged as a warning and also yields 0.
		/// </summary>
		public static float parseToFloat(string source) {
		    if (source == null) {
				return 0;
		    }

		    source = source.Trim().ToLower();
		    double f = 0;

		    try {
		        f = Convert.ToDouble(source, ByteHelper.NZFormat);
		    } catch (Exception t) {
		        Logger.getLogger().warning("error converting '" + source + "' to double value", t);
		    }
		    return (float)f;
		}
		#endregion

		#region void convertFromString()
		/// <summary>
		/// Only STRING tokens change: empty text becomes MPS with value 0, and otherwise a suffix
		/// that strips to a parsable number sets value and units; if none does, units stay STRING
		/// and convertUnitsTo then throws.
		/// </summary>
		private void convertFromString() {
			//
			// this is legitimate.  array width='6cm' width='' - amount of width for a blank column
			//
			if (this.units != eUnits.STRING) {
				return;
			}

			if (StringHelper.empty(chars)) {
				this.units = eUnits.MPS;
				this.value = 0;
				return;
			}

			//
			// there are no boundaries on the function map in the javascript spec
			// just in case, these are the ecma spec values		
			//
			removeUnitsAndSetValue("em");
			removeUnitsAndSetValue("cm");
			removeUnitsAndSetValue("in");
			removeUnitsAndSetValue("mm");
			removeUnitsAndSetValue("pc");
			removeUnitsAndSetValue("pt");
			removeUnitsAndSetValue("px");
		}
		#endregion

		#region void removeUnitsAndSetValue(string ending)
		private void removeUnitsAndSetValue(string ending) {
			if (chars.EndsWith(ending)) {
				try {
					chars = chars.Substring(0, chars.Length - ending.Length);
					value = Convert.ToSingle(chars, ByteHelper.NZFormat);
					units = unitsForEnding(ending);
				} catch (Exception) {
					// because we assume the parameter no to be passed in calls to convert
					// units to a string value in javascript
				} // try					
			} // endswith
		}

		/// <summary>
		/// Maps a suffix to units; anything not listed, including "em" and "pt", falls to PT.
		/// </summary>
		private static eUnits unitsForEnding(string ending) {
			switch (ending) {
				case "cm": return eUnits.CM;
				case "in": return eUnits.IN;
				case "mm": return eUnits.MM;
				case "pc": return eUnits.PC;
				case "px": return eUnits.PX;
				default: return eUnits.PT;
			}
		}
		#endregion

		#region void convertUnitsTo(eUnits dest)

		/// <summary>
		/// Converts in two stages: MM, PC, IN, PX and MPS are first normalised to CM or PT, then CM
		/// or PT is scaled to dest; e.g. 1 in becomes 72 pt, and 72 × 0.035277776 ≈ 2.54 cm.
		/// </summary>
		public void convertUnitsTo(eUnits dest) {
			if (this.units == eUnits.STRING) {
				this.convertFromString();
			}

			// convert mm to cm and pc, in and mps to pt, which keeps
			// the logic below simple
			switch (this.units) {
				case eUnits.MM:
					value = value / 10;
					this.units = eUnits.CM;
					break;

				case eUnits.PC:
					value = value * 12;
					this.units = eUnits.PT;
					break;

				case eUnits.IN:
					value = value * 72f;
					this.units = eUnits.PT;
					break;

				case eUnits.PX:
					value = value * 0.75f;
					this.units = eUnits.PT;
					break;

				case eUnits.MPS:
					value = value * 0.001f;
					this.units = eUnits.PT;
					break;
			}

			// After normalisation only CM and PT are handled; EM, SCALAR, NONE, an unconverted
			// STRING or a dest outside the listed units throw IbexException, and by then value may
			// already be normalised.
			switch (this.units) {
				case eUnits.CM:
					switch (dest) {
						case eUnits.IN: value = value / 2.54f; break;
						case eUnits.MPS: value = value * 28344.67f; break;
						case eUnits.PX: value = value * 0.028f; break;
						case eUnits.PT: value = value * 28.34467f; break;
						case eUnits.CM: break;
						case eUnits.MM: value = value * 10; break;
						case eUnits.PC: value = value * 2.3620558f; break;
						default: throw new IbexException("Cannot convert units");
					}
					break;

				case eUnits.PT:
					switch (dest) {
						case eUnits.IN: value = value * 0.013888888888888888888888888888889f; break;
						// From PT, MPS is 1000 times the point value, the inverse of the 0.001
						// factor used when normalising MPS.
						case eUnits.MPS: value = value * 1000; break;
						case eUnits.PT: break;
						case eUnits.CM: value = value * 0.035277776f; break;
						case eUnits.MM: value = value * 0.35277778f; break;
						case eUnits.PC: value = value * 0.083333336f; break;
						default: throw new IbexException("Cannot convert units");
					}
					break;

				default:
					throw new IbexException("Cannot convert units");
			}
			// units is set to dest only after a successful conversion.
			this.units = dest;
		} // convertUnitsTo
		#endregion

		#region static bool getArgCountIsZero(ShiftReduceParser parser, eStates state)

		/// <summary>
		/// Reads two tokens ahead and restores the parser offset, so the lookahead consumes
		/// nothing; it reports zero arguments when the second token is a close bracket.
		/// </summary>
		private static bool getArgCountIsZero(ShiftReduceParser parser, eStates state) {
			Int32 offset = parser.getOffset();

			Token l = parser.getNextToken(state);
			Token op = parser.getNextToken(state);

			parser.restoreOffset(offset);
			if (op is CloseBracketToken) {
				return true;
			}			
			return false;
		}
		#endregion

		#region static Token make(ShiftReduceParser parser, eStates state, string str)

		/// <summary>
		/// Tests run in a fixed order and the first match wins: unit suffixes come before the
		/// plain-number test, and "in" also needs a numeric prefix, so words ending in "in" fall
		/// through.
		/// </summary>
		public static Token make(ShiftReduceParser parser, eStates state, string str) {
			
			if (str.EndsWith("cm")) {
				return new Token(eTokenType.NUMBER, eUnits.CM, str, parseToFloat(str.Substring(0, str.Length - "cm".Length)));
			} 
			if (str.EndsWith("mm")) {
				return new Token(eTokenType.NUMBER, eUnits.MM, str, parseToFloat(str.Substring(0, str.Length - "mm".Length)));
			} 
			if (str.EndsWith("px")) {
				return new Token(eTokenType.NUMBER, eUnits.PX, str, parseToFloat(str.Substring(0, str.Length - "px".Length)));
			} 
			if (str.EndsWith("pt")) {
				return new Token(eTokenType.NUMBER, eUnits.PT, str, parseToFloat(str.Substring(0, str.Length - "pt".Length)));
			} 
			if ("min".Equals(str)) {
				return new Function_Min();
			} 
			if (str.EndsWith("in") && _reNumbers.getIsMatch(str.Substring(0, str.Length - "in".Length))) {
				return new Token(eTokenType.NUMBER, eUnits.IN, str, parseToFloat(str.Substring(0, str.Length - "in".Length)));
			} 
			if (str.EndsWith("pc")) {					
				return new Token(eTokenType.NUMBER, eUnits.PC, str, parseToFloat(str.Substring(0, str.Length - "pc".Length)));
			} 
			// A percentage is taken of the length the property names as its base in the container,
			// keeping that length's units and truncating to an integer; e.g. "50%" of 12.6 gives
			// 50 × 12.6 / 100 = 6.3, stored as 6.
			if (str.EndsWith("%")) {					
				Property prop = parser.getPropertyBeingParsed();
				ObjectWithAttributes context = parser.getContainer();				
				Len parent = prop.getPercentageOf(context);
				str = str.Substring(0, str.Length - 1);
				float f = (parseToFloat(str) * parent.value) / 100f;
				return new Token(eTokenType.NUMBER, parent.units, str, (Int32)f);
			} 
			// The regex accepts an optional minus with digits and an optional fraction, or a
			// leading-dot fraction, such as "-3", "2." or ".5"; a dot selects float parsing,
			// otherwise Int32.
			if (_reNumbers.getIsMatch(str)) {
				if (str.IndexOf(".") > -1) {
					return new Token(eTokenType.NUMBER, eUnits.SCALAR, str, Convert.ToSingle(str, ByteHelper.NZFormat));
				}
				return new Token(eTokenType.NUMBER, eUnits.SCALAR, str, Convert.ToInt32(str, ByteHelper.NZFormat));
			} 
			// em values are multiplied by a font size in points and truncated to an integer; e.g.
			// "1.5em" at 12 pt gives 18 pt.
			if (str.EndsWith("em")) {
				float ffsz = 0;				
				
				//
				// parser can be evaluating a font-size value so we need to 
				// x em relative to the font-size of the parent (not the current info
				// which is changing as we evaluate it.
				//
				Property prop = parser.getPropertyBeingParsed();
				ObjectWithAttributes ctx = null;

				if (Ids.names[FONT_SIZE].Equals(prop.getName())) {
					ctx = parser.getContainer().getParent();
				} else {
					ctx = parser.getContainer();
				}				

				ffsz = ctx.get(FONT_SIZE).getPts(ctx);
				// A zero font size is logged as severe and yields a 0 pt token.
				if (ffsz == 0) {
					Logger.getLogger().severe("Cannot evaluate '" + str + "' because attribute evaluation context font size is zero");
					return new Token(eTokenType.NUMBER, eUnits.PT, str, 0);
				}
				str = str.Substring(0, str.Length - 2);
				float f = parseToFloat(str) * ffsz;
				return new Token(eTokenType.NUMBER, eUnits.PT, str, (Int32)f);
			}
			if ("-".Equals(str)) {
				//
				// unary negative (to indicate a math -, in the class above it is unary minus				
				//
				if (state == eStates.pre_operand) {
					return new Operator_UnaryMinus();
				}

				return new Operator_BinaryMinus();
			} 
			// As with "-", the pre_operand state picks the unary form.
			if ("+".Equals(str)) {
				if (state == eStates.pre_operand) {
					return new Operator_UnaryPlus();
				}

				return new Operator_BinaryPlus();
			} 
			if ("*".Equals(str)) {
				return new Operator_Times();
			} 
			// "div" and "/" both map to division.
			if ("div".Equals(str)) {
				return new Operator_Divide();
			} 
			if ("/".Equals(str)) {
				return new Operator_Divide();
			} 
			if ("(".Equals(str)) {
				return new OpenBracketToken();
			} 
			if (")".Equals(str)) {
				return new CloseBracketToken();
			} 
			if (",".Equals(str)) {
				return new CommaToken();
			} 
						
			if ("inherited-property-value".Equals(str)) {
				// Functions with optional arguments use the lookahead to pick a no-argument or
				// one-argument token class.
				if (getArgCountIsZero(parser, state)) {
					return new Function_InheritedPropertyValue_NoArgs();
				} 

				return new Function_InheritedPropertyValue_OneArg();
			} 
			if ("from-table-column".Equals(str)) {
				if (getArgCountIsZero(parser, state)) {
					return new Function_FromTableColumn_NoArgs();
				} 
					
				return new Function_FromTableColumn_OneArg();				
			} 
			if ("max".Equals(str)) {
				return new Function_Max();
			} 
			if ("round".Equals(str)) {
				return new Function_Round();
			} 
			if ("label-end".Equals(str)) {
				return new Function_LabelEnd();
			} 
			if ("body-start".Equals(str)) {
				return new Function_BodyStart();
			} 
			if ("abs".Equals(str)) {
				return new Function_Abs();
			} 
			if ("floor".Equals(str)) {
				return new Function_Floor();
			} 
			if ("ceiling".Equals(str)) {
				return new Function_Ceiling();
			} 
			if ("folio-even".Equals(str)) {
				return new Function_FolioEven();
			} 
			if ("folio-odd".Equals(str)) {
				return new Function_FolioOdd();
			} 
			if ("available".Equals(str)) {
				return new Function_Available();
			} 
			if ("from-parent".Equals(str)) {
				if (getArgCountIsZero(parser, state)) {
					return new Function_FromParent_NoArgs();
				} 				
				return new Function_FromParent_OneArg();
			} 
			if ("from-nearest-specified-value".Equals(str)) {
				if (getArgCountIsZero(parser, state)) {
					return new Function_FromNearestSpecifiedValue_NoArgs();
				} 				
				return new Function_FromNearestSpecifiedValue_OneArg();
			}
			// Known property names stay STRING tokens; a value wrapped in single quotes and longer
			// than two characters is unquoted and checked again.
			if (Ids.nameToId.ContainsKey(str)) {
				return new Token(eTokenType.STRING, str);
			}

            if (str.Length > 2 && str.StartsWith("'") && str.EndsWith("'")) {
                str = str.Substring(1, str.Length - 2);
            }
            if (Ids.nameToId.ContainsKey(str)) {
                return new Token(eTokenType.STRING, str);
            }

            // Anything else is UNKNOWN, with the quotes already stripped if they were present.
            return new Token(eTokenType.UNKNOWN, str);
		} // make
		#endregion

		/// <summary>
		/// Index into Ids.names and the container's attributes, used for the font size lookup in
		/// the em branch.
		/// </summary>
		private const short FONT_SIZE = 66;

		/// <summary>
		/// Anchored at both ends, so a string with any extra character, such as a unit, does not
		/// match.
		/// </summary>
		private static RegexWrapper _reNumbers = new RegexWrapper("^(-?\\d+(\\.\\d*)?|\\.\\d+)$");
		
	} // Token
	#endregion
}
