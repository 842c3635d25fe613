using System.Text;
using ibex4.bidi;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;
using ibex4.xml.tags;

namespace ibex4.creation
{
	/// <summary>
	/// Turns the characters of the flow into inline nodes under the current text destination
	/// (the containing block): words become PCDATA, spaces PCDATA_WordBreak, preserved
	/// linefeeds PCDATA_LineBreak, and the zero-width space, word joiner and bidi control
	/// characters their own zero-width nodes. The block's linefeed-treatment,
	/// white-space-treatment and white-space-collapse decide which whitespace survives, and a
	/// wrap-option of no-wrap on an inline keeps its text on one line. Each node takes its
	/// properties from the current context (the containing block and the inline wrappers).
	/// </summary>
	internal static class CharacterProcessor
	{
		/// <summary>
		/// the highest code point one UTF-16 char holds; letters below it can be handled as a char
		/// </summary>
		public const int MAX_CHAR_VALUE = 0xFFFF;

		private const char SPACE = Unicode.SPACE;
		private const char TAB = Unicode.TAB;
		private const char LINEFEED = Unicode.LINEFEED;
		private const char CARRIAGE_RETURN = Unicode.CARRIAGE_RETURN;
		private const char ZERO_WIDTH_SPACE = Unicode.ZERO_WIDTH_SPACE;
		private const char WORD_JOINER = Unicode.ZERO_WIDTH_NON_BREAKING_SPACE;
		private const char ZERO_WIDTH_NO_BREAK_SPACE = '\uFEFF';
		private const char FIGURE_SPACE = '\u2007';

		/// <summary>
		/// what a character becomes
		/// </summary>
		private enum Kind
		{
			/// <summary> part of a word </summary>
			Letter,
			/// <summary> XML whitespace other than linefeed: space, tab, carriage return </summary>
			Whitespace,
			/// <summary> U+000A </summary>
			Linefeed,
			/// <summary> a breaking space other than U+0020 (en space, ideographic space ...) </summary>
			OtherSpace,
			/// <summary> U+2028, U+2029: always a forced line break </summary>
			LineSeparator,
			/// <summary> U+200B </summary>
			ZeroWidthSpace,
			/// <summary> U+2060, U+FEFF </summary>
			WordJoiner,
			/// <summary> LRM, RLM, ALM, embeddings, overrides, isolates </summary>
			BidiControl,
		}

		/// <summary>
		/// the state of one call
		/// </summary>
		private class Run
		{
			public RenderingContext rc;
			public XMLContext context;
			public ITextDestination destination;
			public bool destination_is_top;
			public BidiTypeResolver resolver;
			public StringBuilder word = new StringBuilder();
			public int word_letters = 0;
			public int longest_word = 0;
			public bool keep_together;
			public bool keep_next_with_previous = false;
			public bool first_node = true;
			public int created = 0;
			public int last_code_point = -1;
		}

		/// <summary>
		/// Append the inline nodes for a run of character data to the current text destination.
		/// </summary>
		/// <returns>the number of nodes created</returns>
		public static int characters(RenderingContext rc, XMLContext context, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}

			Run run = new Run();
			run.rc = rc;
			run.context = context;
			run.resolver = rc.getBidiTypeResolver();
			run.destination = context.peekTextDestination();
			run.destination_is_top = run.destination != null;
			if (run.destination == null)
			{
				// an element whose text goes into the block around it (fo:footnote): whitespace
				// between its children only lays out the source and is not content
				if (isAllXmlWhitespace(text))
				{
					return 0;
				}
				ObjectWithAttributes top = context.peek();
				if (top != null)
				{
					run.destination = context.getTextDestinationAbove(top);
				}
			}
			if (run.destination == null)
			{
				Logger.getLogger().warning("found text at " + context.getXMLLocation() + " not contained in an element which can hold text");
				return 0;
			}
			if (rc.Settings != null)
			{
				run.longest_word = rc.Settings.LongestPermittedWord;
			}
			run.keep_together = getKeepsTextTogether(context, run.destination);

			eLinefeedTreatment linefeed_treatment = run.destination.getLinefeedTreatment();
			eWhitespaceTreatment whitespace_treatment = run.destination.getWhitespaceTreatment();
			bool collapse = run.destination.getWhitespaceCollapse() != eWhitespaceCollapse.preserve;

			string refined = applyWhitespaceTreatment(text, whitespace_treatment);

			// whitespace which would only start a line, or follow a space already written, is collapsed away
			bool previous_was_space = collapse && getDestinationEndsWithSpaceOrNothing(run.destination, whitespace_treatment);

			for (int i = 0; i < refined.Length; i++)
			{
				char ch = refined[i];
				int code_point = ch;
				int length = 1;
				if (char.IsHighSurrogate(ch) && i + 1 < refined.Length && char.IsLowSurrogate(refined[i + 1]))
				{
					code_point = char.ConvertToUtf32(ch, refined[i + 1]);
					length = 2;
				}

				Kind kind = classify(code_point);
				if (kind == Kind.Linefeed)
				{
					switch (linefeed_treatment)
					{
						case eLinefeedTreatment.ignore:
							continue;
						case eLinefeedTreatment.preserve:
							break;
						default:
							// treat-as-space
							kind = Kind.Whitespace;
							break;
					}
				}

				switch (kind)
				{
					case Kind.Whitespace:
					{
						if (collapse && previous_was_space)
						{
							break;
						}
						flushWord(run);
						PCDATA_WordBreak space = new PCDATA_WordBreak(rc);
						space.appendCharacter(SPACE, run.resolver);
						appendNode(run, space);
						previous_was_space = true;
						break;
					}
					case Kind.Linefeed:
					{
						flushWord(run);
						appendNode(run, new PCDATA_LineBreak(rc));
						// spaces after a preserved linefeed start the next line
						previous_was_space = collapse;
						break;
					}
					case Kind.LineSeparator:
					{
						flushWord(run);
						appendNode(run, new PCDATA_LineBreak(rc));
						previous_was_space = collapse;
						break;
					}
					case Kind.OtherSpace:
					{
						flushWord(run);
						PCDATA_WordBreak space = new PCDATA_WordBreak(rc);
						space.appendCharacter(ch, run.resolver);
						appendNode(run, space);
						previous_was_space = false;
						break;
					}
					case Kind.ZeroWidthSpace:
					{
						flushWord(run);
						PCDATA_ZeroWidthSpace zwsp = new PCDATA_ZeroWidthSpace(rc);
						zwsp.appendCharacter(ch, run.resolver);
						appendNode(run, zwsp);
						break;
					}
					case Kind.WordJoiner:
					{
						flushWord(run);
						PCDATA_WordJoiner joiner = new PCDATA_WordJoiner(rc);
						joiner.appendCharacter(ch, run.resolver);
						// the joiner sticks to what comes before it, and what follows sticks to it
						run.keep_next_with_previous = true;
						appendNode(run, joiner);
						run.keep_next_with_previous = true;
						previous_was_space = false;
						break;
					}
					case Kind.BidiControl:
					{
						flushWord(run);
						PCDATA_BidiControlCode control = new PCDATA_BidiControlCode(rc);
						control.appendCharacter(ch, run.resolver);
						appendNode(run, control);
						break;
					}
					default:
					{
						// a break opportunity before an ideograph, and after one
						if (run.word_letters > 0 && getBreakBetween(run.rc, run.last_code_point, code_point))
						{
							// the line breaker breaks at break nodes: a zero-width space marks the opportunity
							flushWord(run);
							PCDATA_ZeroWidthSpace opportunity = new PCDATA_ZeroWidthSpace(rc);
							opportunity.appendCharacter(ZERO_WIDTH_SPACE, run.resolver);
							appendNode(run, opportunity);
						}
						run.word.Append(refined, i, length);
						run.word_letters++;
						run.last_code_point = code_point;
						previous_was_space = false;
						if (run.longest_word > 0 && run.word_letters >= run.longest_word)
						{
							flushWord(run);
						}
						break;
					}
				}
				i += length - 1;
			}
			flushWord(run);
			return run.created;
		}

		/// <summary>
		/// the kind of node a code point goes into
		/// </summary>
		private static Kind classify(int code_point)
		{
			switch (code_point)
			{
				case SPACE:
				case TAB:
				case CARRIAGE_RETURN:
					return Kind.Whitespace;
				case LINEFEED:
					return Kind.Linefeed;
				case Unicode.UNICODE_LINE_BREAK:
				case Unicode.UNICODE_PARAGRAPH_SEPARATOR:
					return Kind.LineSeparator;
				case ZERO_WIDTH_SPACE:
					return Kind.ZeroWidthSpace;
				case WORD_JOINER:
				case ZERO_WIDTH_NO_BREAK_SPACE:
					return Kind.WordJoiner;
				case 0x1680:
				case 0x205F:
				case 0x3000:
					return Kind.OtherSpace;
			}
			if (code_point >= 0x2000 && code_point <= 0x200A && code_point != FIGURE_SPACE)
			{
				return Kind.OtherSpace;
			}
			if (BidiControlCodes.getIsControlCode(code_point))
			{
				return Kind.BidiControl;
			}
			return Kind.Letter;
		}

		/// <summary>
		/// white-space-treatment: remove the XML whitespace (other than linefeed) that the
		/// property says to ignore, around the linefeeds of the text as written
		/// </summary>
		private static string applyWhitespaceTreatment(string text, eWhitespaceTreatment treatment)
		{
			if (treatment == eWhitespaceTreatment.preserve)
			{
				return text;
			}
			bool remove_before = treatment == eWhitespaceTreatment.ignore_if_before_linefeed
				|| treatment == eWhitespaceTreatment.ignore_if_surrounding_linefeed;
			bool remove_after = treatment == eWhitespaceTreatment.ignore_if_after_linefeed
				|| treatment == eWhitespaceTreatment.ignore_if_surrounding_linefeed;
			bool remove_all = treatment == eWhitespaceTreatment.ignore;

			StringBuilder result = new StringBuilder(text.Length);
			int i = 0;
			while (i < text.Length)
			{
				char ch = text[i];
				if (!isXmlWhitespaceNotLinefeed(ch))
				{
					result.Append(ch);
					i++;
					continue;
				}
				int end = i;
				while (end < text.Length && isXmlWhitespaceNotLinefeed(text[end]))
				{
					end++;
				}
				bool after_linefeed = i > 0 && text[i - 1] == LINEFEED;
				bool before_linefeed = end < text.Length && text[end] == LINEFEED;
				bool remove = remove_all || (remove_before && before_linefeed) || (remove_after && after_linefeed);
				if (!remove)
				{
					result.Append(text, i, end - i);
				}
				i = end;
			}
			return result.ToString();
		}

		private static bool isXmlWhitespaceNotLinefeed(char ch)
		{
			return ch == SPACE || ch == TAB || ch == CARRIAGE_RETURN;
		}

		private static bool isAllXmlWhitespace(string text)
		{
			foreach (char ch in text)
			{
				if (!isXmlWhitespaceNotLinefeed(ch) && ch != LINEFEED)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// true when a space written now would directly follow another space, or would stand at
		/// the start of the destination's text (before any inline content, or after a nested
		/// block), where a line begins and collapsing whitespace is dropped
		/// </summary>
		private static bool getDestinationEndsWithSpaceOrNothing(ITextDestination destination, eWhitespaceTreatment treatment)
		{
			ObjectWithAttributes last = destination.getLastChild();
			if (last == null || last is BlockLevelNode)
			{
				return treatment != eWhitespaceTreatment.preserve;
			}
			if (last is PCDATA_WordBreak)
			{
				PCDATA_WordBreak word_break = (PCDATA_WordBreak)last;
				if (word_break.getIsWhitespace() && !(last is PCDATA_ZeroWidthElement))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether a line may break between two letters with no space between them: before and
		/// after ideographs, kana and (if the settings ask for it) Hangul syllables, except before
		/// closing punctuation and small kana, and after opening punctuation.
		/// </summary>
		private static bool getBreakBetween(RenderingContext rc, int before, int after)
		{
			if (before < 0)
			{
				return false;
			}
			if (getIsNoBreakBefore(after) || getIsNoBreakAfter(before))
			{
				return false;
			}
			return getIsIdeographic(rc, before) || getIsIdeographic(rc, after);
		}

		private static bool getIsIdeographic(RenderingContext rc, int cp)
		{
			if ((cp >= 0x3040 && cp <= 0x30FF)        // hiragana, katakana
				|| (cp >= 0x3400 && cp <= 0x4DBF)     // CJK extension A
				|| (cp >= 0x4E00 && cp <= 0x9FFF)     // CJK unified ideographs
				|| (cp >= 0xF900 && cp <= 0xFAFF)     // CJK compatibility ideographs
				|| (cp >= 0x31F0 && cp <= 0x31FF)     // katakana phonetic extensions
				|| (cp >= 0x20000 && cp <= 0x3FFFF))  // CJK extensions B and later
			{
				return true;
			}
			if (cp >= 0xAC00 && cp <= 0xD7AF)
			{
				return rc != null && rc.Settings != null && rc.Settings.EnableKoreanLineWrapping;
			}
			return false;
		}

		/// <summary>
		/// closing punctuation, iteration marks, small kana and the prolonged sound mark, which
		/// never start a line
		/// </summary>
		private static bool getIsNoBreakBefore(int cp)
		{
			switch (cp)
			{
				case 0x3001: case 0x3002: case 0x3009: case 0x300B: case 0x300D: case 0x300F:
				case 0x3011: case 0x3015: case 0x3017: case 0x3019: case 0x301B: case 0x301E: case 0x301F:
				case 0x3005: case 0x303B: case 0x309D: case 0x309E: case 0x30FD: case 0x30FE:
				case 0x30FC: case 0x30FB: case 0x30A0:
				case 0x3041: case 0x3043: case 0x3045: case 0x3047: case 0x3049: case 0x3063:
				case 0x3083: case 0x3085: case 0x3087: case 0x308E: case 0x3095: case 0x3096:
				case 0x30A1: case 0x30A3: case 0x30A5: case 0x30A7: case 0x30A9: case 0x30C3:
				case 0x30E3: case 0x30E5: case 0x30E7: case 0x30EE: case 0x30F5: case 0x30F6:
				case 0xFF01: case 0xFF09: case 0xFF0C: case 0xFF0E: case 0xFF1A: case 0xFF1B:
				case 0xFF1F: case 0xFF3D: case 0xFF5D: case 0xFF60: case 0xFF61: case 0xFF63: case 0xFF64:
				case '!': case ')': case ',': case '.': case ':': case ';': case '?': case ']': case '}':
				case 0x2019: case 0x201D: case 0x2026:
					return true;
			}
			return cp >= 0x31F0 && cp <= 0x31FF;
		}

		/// <summary>
		/// opening punctuation, which never ends a line
		/// </summary>
		private static bool getIsNoBreakAfter(int cp)
		{
			switch (cp)
			{
				case 0x3008: case 0x300A: case 0x300C: case 0x300E: case 0x3010: case 0x3014:
				case 0x3016: case 0x3018: case 0x301A: case 0x301D:
				case 0xFF08: case 0xFF3B: case 0xFF5B: case 0xFF5F: case 0xFF62:
				case '(': case '[': case '{': case 0x2018: case 0x201C:
					return true;
			}
			return false;
		}

		/// <summary>
		/// wrap-option="no-wrap" on an inline inside a block that wraps: the inline's text must
		/// stay on one line, so every node after the first keeps with the one before it. (A block
		/// which does not wrap is handled as a whole when its lines are placed.)
		/// </summary>
		private static bool getKeepsTextTogether(XMLContext context, ITextDestination destination)
		{
			ObjectWithAttributes wrapper = context.peekWrapperStack();
			if (wrapper == null || wrapper == destination || !(destination is ObjectWithAttributes))
			{
				return false;
			}
			if (!"no-wrap".Equals(wrapper.get(Ids.WRAP_OPTION).getSpecifiedWithUnits()))
			{
				return false;
			}
			ObjectWithAttributes block = (ObjectWithAttributes)destination;
			return !"no-wrap".Equals(block.get(Ids.WRAP_OPTION).getSpecifiedWithUnits());
		}

		/// <summary>
		/// append the word collected so far, if any, as a PCDATA
		/// </summary>
		private static void flushWord(Run run)
		{
			if (run.word.Length == 0)
			{
				return;
			}
			PCDATA word = new PCDATA(run.rc);
			word.append(run.word.ToString(), run.resolver);
			run.word.Clear();
			run.word_letters = 0;
			run.last_code_point = -1;
			appendNode(run, word);
		}

		/// <summary>
		/// give the node its parent and properties from the context and add it to the destination
		/// </summary>
		private static void appendNode(Run run, InlineLevelNode node)
		{
			node.setProperties_ZOrder_Parent(null, run.context, true);
			if ((run.keep_together && !run.first_node) || run.keep_next_with_previous)
			{
				node.createCompoundProperty("keep-with-previous.within-line", "always");
			}
			run.keep_next_with_previous = false;
			if (run.destination_is_top || run.context.peek() is FOFootnote)
			{
				Tag.appendInlineToCurrentTextDestination(run.context, node);
			}
			else
			{
				run.destination.push_back(node);
			}
			run.first_node = false;
			run.created++;
		}
	}
}
