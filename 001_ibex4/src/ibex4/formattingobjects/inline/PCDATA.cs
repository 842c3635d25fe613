using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ibex4.bidi;
using ibex4.constants;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.compound;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// A run of character data placed in a line: one word of text (or, in the subclasses, a
	/// space, a leader, a page number ...). It holds one Letter per character with the font,
	/// size and widths (glyph width, kerning, letter-spacing, compression and alignment
	/// adjustments) of each, and knows how to measure itself, assign fonts to its letters,
	/// transform, shape and hyphenate its text, and split itself when it does not fit a line.
	/// The leading and trailing edges (inline borders and padding) it carries are those of
	/// InlineLevelNode.
	/// </summary>
	internal class PCDATA : WordBase, IEnumerable<Letter>, IPDFWritable
	{
		private const int SOFT_HYPHEN = 0xAD;
		private const int HYPHEN = 0x2010;
		private const int NO_BREAK_SPACE = 0xA0;
		private const int NARROW_NO_BREAK_SPACE = 0x202F;
		private const int FIGURE_SPACE = 0x2007;

		/// <summary>
		/// The characters of this run, one Letter each, in order.
		/// </summary>
		protected ExtendedList<Letter> m_letters = new ExtendedList<Letter>();

		public PCDATA(RenderingContext rc) : base(rc)
		{
		}

		public PCDATA(RenderingContext rc, float fs, LogicalPage page) : base(rc, fs, page)
		{
		}

		/// <summary>
		/// A copy with its own letters and its own lists of edges, so that the copy can be
		/// changed (split, cleared, given new edges) without changing this run.
		/// </summary>
		public override object Clone()
		{
			PCDATA copy = (PCDATA)base.Clone();
			copy.m_letters = new ExtendedList<Letter>();
			foreach (Letter letter in m_letters)
			{
				copy.m_letters.push_back(new Letter(letter) { suppressed = letter.suppressed, original_word = copy, original_tspan = letter.original_tspan });
			}
			copy.leading_edges = new ExtendedList<object>(leading_edges);
			copy.trailing_edges = new ExtendedList<object>(trailing_edges);
			return copy;
		}

		// ---------------------------------------------------------------------------------
		// the letters
		// ---------------------------------------------------------------------------------

		public IEnumerator<Letter> GetEnumerator()
		{
			return m_letters.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_letters.GetEnumerator();
		}

		public ExtendedList<Letter> getLetters()
		{
			return m_letters;
		}

		/// <summary>
		/// The letters last to first.
		/// </summary>
		public ExtendedList<Letter> reversed()
		{
			return m_letters.reversed();
		}

		public Letter first()
		{
			if (m_letters.empty())
			{
				return null;
			}
			return m_letters.first();
		}

		public override bool empty()
		{
			return m_letters.empty();
		}

		public override int getLetterCount()
		{
			return m_letters.size();
		}

		public override bool getHasAnyLetters()
		{
			return !m_letters.empty();
		}

		public void push_back(Letter letter)
		{
			if (letter == null)
			{
				return;
			}
			m_letters.push_back(letter);
		}

		/// <summary>
		/// Append the characters of a string, surrogate pairs becoming one letter.
		/// </summary>
		public void append(string text, BidiTypeResolver resolver)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			for (int i = 0; i < text.Length; i++)
			{
				int code_point = text[i];
				if (char.IsHighSurrogate(text[i]) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
				{
					code_point = char.ConvertToUtf32(text[i], text[i + 1]);
					i++;
				}
				BidiType type = (resolver != null) ? resolver.getType(code_point) : BidiType.L;
				m_letters.push_back(new Letter(code_point, type));
			}
		}

		public void appendCharacter(char c, BidiTypeResolver resolver)
		{
			BidiType type = (resolver != null) ? resolver.getType(c) : BidiType.L;
			m_letters.push_back(new Letter(c, type));
		}

		public void appendCharacter(char c, BidiType type)
		{
			m_letters.push_back(new Letter(c, type));
		}

		/// <summary>
		/// Remove every letter, keeping the run itself.
		/// </summary>
		public void clearchars()
		{
			m_letters.clear();
			allocation_ipd = 0;
			content_ipd = 0;
		}

		/// <summary>
		/// Give this run a list of letters of its own (after a Clone the copy may share the
		/// list object with the original).
		/// </summary>
		public void makeNewChildrenList()
		{
			m_letters = new ExtendedList<Letter>(m_letters);
		}

		/// <summary>
		/// The text of the run.
		/// </summary>
		public string getText()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Letter letter in m_letters)
			{
				if (letter.code_point > 0xFFFF)
				{
					sb.Append(char.ConvertFromUtf32(letter.code_point));
				}
				else
				{
					sb.Append((char)letter.code_point);
				}
			}
			return sb.ToString();
		}

		// ---------------------------------------------------------------------------------
		// classification
		// ---------------------------------------------------------------------------------

		/// <summary>
		/// A run consisting only of spaces is whitespace (a natural break point).
		/// </summary>
		public override bool getIsWhitespace()
		{
			if (m_letters.empty())
			{
				return false;
			}
			foreach (Letter letter in m_letters)
			{
				if (!letter.getIsWhiteSpace())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True when the run ends with a non-breaking space, so what follows stays on the line.
		/// </summary>
		public bool getEndsWithNBPS()
		{
			if (m_letters.empty())
			{
				return false;
			}
			int cp = m_letters.last().code_point;
			return cp == NO_BREAK_SPACE || cp == NARROW_NO_BREAK_SPACE || cp == FIGURE_SPACE;
		}

		/// <summary>
		/// Punctuation on its own (".", ",", ";" ...) is squeezed onto the end of the line
		/// rather than being wrapped alone.
		/// </summary>
		public override bool getTryAndForceOntoLine()
		{
			if (m_letters.empty())
			{
				return false;
			}
			foreach (Letter letter in m_letters)
			{
				switch (letter.code_point)
				{
					case '.':
					case ',':
					case ';':
					case ':':
					case '!':
					case '?':
						break;
					default:
						return false;
				}
			}
			return true;
		}

		public HyphenCounts getHyphenCounts()
		{
			HyphenCounts counts = new HyphenCounts();
			foreach (Letter letter in m_letters)
			{
				if (letter.code_point == '-')
				{
					counts.ascii++;
				}
				else if (letter.code_point == HYPHEN)
				{
					counts.unicode++;
				}
				else if (letter.code_point == SOFT_HYPHEN)
				{
					counts.soft++;
				}
			}
			return counts;
		}

		public bool getIsArabicNotANumeral(BidiTypeResolver resolver)
		{
			if (resolver == null)
			{
				return false;
			}
			foreach (Letter letter in m_letters)
			{
				if (resolver.getIsArabicNotANumeral(letter.code_point))
				{
					return true;
				}
			}
			return false;
		}

		public override bool getRequiresBidiOrShaping()
		{
			BidiTypeResolver resolver = getResolver(getRC());
			foreach (Letter letter in m_letters)
			{
				if (resolver.getRequiresBidiOrShaping(letter.code_point) || letter.bidi_type == BidiType.R)
				{
					return true;
				}
			}
			return false;
		}

		public override bool getNeedsBidi(RenderingContext rc)
		{
			foreach (Letter letter in m_letters)
			{
				switch (letter.bidi_type)
				{
					case BidiType.R:
					case BidiType.AL:
					case BidiType.AN:
					case BidiType.RLE:
					case BidiType.RLO:
					case BidiType.LRE:
					case BidiType.LRO:
					case BidiType.PDF:
						return true;
				}
			}
			return false;
		}

		public override void appendBidiTypes(RenderingContext rc, ExtendedList<BidiType> types, ExtendedList<int> chars)
		{
			foreach (Letter letter in m_letters)
			{
				types.push_back(letter.bidi_type);
				chars.push_back(letter.code_point);
			}
		}

		// ---------------------------------------------------------------------------------
		// accessors of the properties the text objects read
		// ---------------------------------------------------------------------------------

		public Property get_p_ref_id()
		{
			return get(Ids.REF_ID);
		}

		public Property get_p_leader_pattern()
		{
			return get(Ids.LEADER_PATTERN);
		}

		public Property get_p_rule_style()
		{
			return get(Ids.RULE_STYLE);
		}

		public Property get_p_leader_length()
		{
			return get(Ids.LEADER_LENGTH);
		}

		public Property get_p_rule_thickness()
		{
			return get(Ids.RULE_THICKNESS);
		}

		/// <summary>
		/// The height of the area: its block-progression-dimension.
		/// </summary>
		public Property get_r_height()
		{
			return get(Ids.BLOCK_PROGRESSION_DIMENSION);
		}

		// ---------------------------------------------------------------------------------
		// fonts and widths
		// ---------------------------------------------------------------------------------

		private static BidiTypeResolver getResolver(RenderingContext rc)
		{
			BidiTypeResolver resolver = (rc != null) ? rc.getBidiTypeResolver() : null;
			return resolver != null ? resolver : new BidiTypeResolver();
		}

		/// <summary>
		/// Set the run's font and font size from its font properties if that has not been done.
		/// </summary>
		private void establishFont(RenderingContext rc)
		{
			if (rc == null)
			{
				return;
			}
			if (getFontSize() <= 0f)
			{
				setFontSize(get(Ids.FONT_SIZE).getPts(this));
			}
			if (getFontHandle() == 0)
			{
				setFontHandle(rc.getFontHandle(this, -1));
			}
		}

		/// <summary>
		/// Characters which take no room and print nothing.
		/// </summary>
		private static bool getIsInvisible(int cp)
		{
			return (cp >= 0x200B && cp <= 0x200F)
				|| (cp >= 0x202A && cp <= 0x202E)
				|| (cp >= 0x2060 && cp <= 0x2064)
				|| (cp >= 0x2066 && cp <= 0x2069)
				|| cp == 0xFEFF;
		}

		/// <summary>
		/// Letter- or word-spacing in millipoints; "normal" is none.
		/// </summary>
		private int getSpacingMps(short id)
		{
			Property p = get(id);
			if (p == null || p.getIsNormal())
			{
				return 0;
			}
			if (p is Space)
			{
				return p.get(Ids.OPTIMUM).getMps(this);
			}
			return p.getMps(this);
		}

		/// <summary>
		/// Give each letter the font it is drawn with: the run's font where that has a glyph
		/// for the character, otherwise a font of the font-family list that has one. Letters
		/// no font can draw keep the run's font and are marked notdef.
		/// </summary>
		public void assign_font_to_each_letter(RenderingContext rc)
		{
			if (rc == null)
			{
				rc = getRC();
			}
			establishFont(rc);
			int word_handle = getFontHandle();
			float size = getFontSize();
			ILogicalFont word_font = rc.getFont(word_handle);
			Dictionary<int, int> fallback = null;

			foreach (Letter letter in m_letters)
			{
				letter.font_size = size;
				if (letter.glyphIndex != 0 && letter.font_handle != 0)
				{
					// a shaped glyph keeps the font it was shaped with
					continue;
				}
				int cp = letter.code_point;
				letter.notdef = false;
				// 0x80-0x9F: already a WinAnsi code (see translateUnicodeCharsToAscii)
				if (word_font == null || getIsInvisible(cp) || cp == SOFT_HYPHEN || (cp >= 0x80 && cp <= 0x9F) || word_font.getSupportsCodePoint(cp))
				{
					letter.font_handle = word_handle;
					continue;
				}
				if (fallback == null)
				{
					fallback = new Dictionary<int, int>();
				}
				if (!fallback.TryGetValue(cp, out int handle))
				{
					handle = rc.getFontHandle(this, cp);
					ILogicalFont font = rc.getFont(handle);
					if (font == null || !font.getSupportsCodePoint(cp))
					{
						handle = 0;
					}
					fallback[cp] = handle;
				}
				if (handle != 0)
				{
					letter.font_handle = handle;
				}
				else
				{
					letter.font_handle = word_handle;
					letter.notdef = true;
				}
			}
		}

		/// <summary>
		/// Letters drawn with a font that is not a unicode font (the base-14 fonts and other
		/// single-byte fonts, which are written with WinAnsiEncoding) must carry a code of that
		/// encoding: characters above 255 become their WinAnsi code (quotes, dashes, the euro
		/// ...) or, where WinAnsi has none, the nearest ASCII character (special spaces,
		/// hyphens, minus, primes, fraction slash). Symbol fonts have their own encoding: their
		/// letters carry its code.
		/// </summary>
		public void translateUnicodeCharsToAscii(RenderingContext rc)
		{
			if (rc == null)
			{
				rc = getRC();
			}
			int word_handle = getFontHandle();
			foreach (Letter letter in m_letters)
			{
				if (letter.code_point <= 0xFF || letter.glyphIndex != 0)
				{
					continue;
				}
				ILogicalFont font = rc.getFont(letter.font_handle != 0 ? letter.font_handle : word_handle);
				if (font != null && font.getIsSymbol() && font is LogicalType1FontBase)
				{
					// a symbol font's letters carry the code of its own encoding (alpha is 'a' in Symbol)
					int code = ((LogicalType1FontBase)font).getCode(letter.code_point);
					if (code != LogicalType1FontBase.NO_CODE)
					{
						letter.code_point = code;
					}
					continue;
				}
				if (font == null || font.getIsUnicode() || font.getIsSymbol())
				{
					continue;
				}
				int translated = getWinAnsiCode(letter.code_point);
				if (translated < 0)
				{
					translated = getAsciiEquivalent(letter.code_point);
				}
				if (translated >= 0)
				{
					letter.code_point = translated;
				}
			}
		}

		private static int getWinAnsiCode(int cp)
		{
			switch (cp)
			{
				case 0x20AC: return 0x80;
				case 0x201A: return 0x82;
				case 0x0192: return 0x83;
				case 0x201E: return 0x84;
				case 0x2026: return 0x85;
				case 0x2020: return 0x86;
				case 0x2021: return 0x87;
				case 0x02C6: return 0x88;
				case 0x2030: return 0x89;
				case 0x0160: return 0x8A;
				case 0x2039: return 0x8B;
				case 0x0152: return 0x8C;
				case 0x017D: return 0x8E;
				case 0x2018: return 0x91;
				case 0x2019: return 0x92;
				case 0x201C: return 0x93;
				case 0x201D: return 0x94;
				case 0x2022: return 0x95;
				case 0x2013: return 0x96;
				case 0x2014: return 0x97;
				case 0x02DC: return 0x98;
				case 0x2122: return 0x99;
				case 0x0161: return 0x9A;
				case 0x203A: return 0x9B;
				case 0x0153: return 0x9C;
				case 0x017E: return 0x9E;
				case 0x0178: return 0x9F;
			}
			return -1;
		}

		private static int getAsciiEquivalent(int cp)
		{
			if ((cp >= 0x2000 && cp <= 0x200A) || cp == NARROW_NO_BREAK_SPACE || cp == 0x205F || cp == 0x3000)
			{
				return ' ';
			}
			switch (cp)
			{
				case 0x2010:
				case 0x2011:
				case 0x2012:
				case 0x2015:
				case 0x2212:
					return '-';
				case 0x2032:
				case 0x201B:
					return '\'';
				case 0x2033:
				case 0x201F:
					return '"';
				case 0x2044:
				case 0x2215:
					return '/';
			}
			return -1;
		}

		/// <summary>
		/// Measure each letter with its font and size: glyph width, kerning against the
		/// previous letter of the same font, letter-spacing between letters and word-spacing
		/// on spaces. Soft hyphens which have not become a line break take no room.
		/// </summary>
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			if (rc == null)
			{
				rc = getRC();
			}
			establishFont(rc);
			int word_handle = getFontHandle();
			float size = getFontSize();
			bool kerning = !rc.Settings.DisableKerning;
			int letter_spacing = 0;
			int word_spacing = 0;
			if (!m_letters.empty())
			{
				letter_spacing = getSpacingMps(Ids.LETTER_SPACING);
				word_spacing = getSpacingMps(Ids.WORD_SPACING);
			}

			Letter prev = null;
			foreach (Letter letter in m_letters)
			{
				if (letter.font_handle == 0)
				{
					letter.font_handle = word_handle;
				}
				letter.font_size = size;
				ILogicalFont font = rc.getFont(letter.font_handle);
				int cp = letter.code_point;

				if (cp == SOFT_HYPHEN)
				{
					letter.suppressed = true;
				}
				if (font == null || getIsInvisible(cp) || (cp == SOFT_HYPHEN && letter.suppressed))
				{
					letter.glyphwidth = 0;
				}
				else
				{
					letter.glyphwidth = font.getWidthOf(cp, letter.glyphIndex, size);
				}

				letter.kerning = 0;
				if (kerning && prev != null && font != null && prev.font_handle == letter.font_handle && letter.glyphIndex == 0)
				{
					letter.kerning = (int)(font.getKerningX(prev.code_point, cp) * size);
				}

				letter.letterspacing = (prev != null) ? letter_spacing : 0;
				if (cp == ' ')
				{
					letter.letterspacing += word_spacing;
				}
				letter.compression = 0;
				letter.alignment = 0;
				prev = letter;
			}
			recalculateWidth();
		}

		/// <summary>
		/// The width is the sum of the widths of the letters, adjustments included.
		/// </summary>
		public override int recalculateWidth()
		{
			int width = 0;
			foreach (Letter letter in m_letters)
			{
				width += letter.getWidth();
			}
			allocation_ipd = width;
			content_ipd = width;
			return allocation_ipd;
		}

		/// <summary>
		/// Narrow the run (a space being compressed to fit or justify a line); the first
		/// letter carries the compression.
		/// </summary>
		public void reduceWidthBy(int amount)
		{
			allocation_ipd -= amount;
			content_ipd -= amount;
			if (!m_letters.empty())
			{
				m_letters.first().compression -= amount;
			}
		}

		/// <summary>
		/// Widen the run before its first letter (alignment of the line).
		/// </summary>
		public override int expandFirstCharBy(int increase)
		{
			if (m_letters.empty())
			{
				return 0;
			}
			m_letters.first().alignment += increase;
			allocation_ipd += increase;
			content_ipd += increase;
			return increase;
		}

		/// <summary>
		/// Widen the run by adding room before each letter but the first (justification
		/// by letter spacing); returns how much wider the run became.
		/// </summary>
		public override int increaseWidthOfEachCharExceptFirst(int increase)
		{
			int total = 0;
			for (int i = 1; i < m_letters.size(); i++)
			{
				m_letters.getAt(i).alignment += increase;
				total += increase;
			}
			allocation_ipd += total;
			content_ipd += total;
			return total;
		}

		/// <summary>
		/// Drop the letters that do not fit in max_length (text cut off by overflow="hidden").
		/// </summary>
		public override void truncateToLength(int max_length)
		{
			int width = 0;
			int keep = 0;
			foreach (Letter letter in m_letters)
			{
				if (width + letter.getWidth() > max_length)
				{
					break;
				}
				width += letter.getWidth();
				keep++;
			}
			m_letters.truncate(keep);
			recalculateWidth();
		}

		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			AutoData data = new AutoData();
			if (checkForSpecifiedWidths(data))
			{
				return data;
			}
			assign_font_to_each_letter(rc);
			calculateWidth(rc, null);
			data.all_words_mps = allocation_ipd;
			if (!getIsWhitespace())
			{
				data.longest_word_mps = allocation_ipd;
			}
			return data;
		}

		// ---------------------------------------------------------------------------------
		// text transformation and shaping
		// ---------------------------------------------------------------------------------

		/// <summary>
		/// Apply text-transform (uppercase, lowercase, capitalize) to the letters.
		/// </summary>
		public void applyTextTransform()
		{
			if (m_letters.empty() || !getPropertyExistsOnThisOrOnSomeParent(Ids.TEXT_TRANSFORM))
			{
				return;
			}
			string transform = get(Ids.TEXT_TRANSFORM).getString(this);
			if ("uppercase".Equals(transform))
			{
				foreach (Letter letter in m_letters)
				{
					letter.transform(eTextTransform.uppercase);
				}
			}
			else if ("lowercase".Equals(transform))
			{
				foreach (Letter letter in m_letters)
				{
					letter.transform(eTextTransform.lowercase);
				}
			}
			else if ("capitalize".Equals(transform))
			{
				foreach (Letter letter in m_letters)
				{
					if (!letter.getIsWhiteSpace())
					{
						letter.transform(eTextTransform.uppercase);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Replace the letters of an Arabic (or other joining-script) word by the glyphs the
		/// shaping engine chooses for them in the word's font. Without the shaping engine, or
		/// with a font that is not a TrueType (composite) font, the word is left as it is.
		/// </summary>
		public void shapeOneWord(RenderingContext rc, int bidi_start_embedding_level)
		{
			if (m_letters.empty() || rc == null)
			{
				return;
			}
			int word_handle = getFontHandle();
			ILogicalFont word_font = rc.getFont(word_handle);
			if (word_font == null)
			{
				Logger.getLogger().warning("no font found shaping word");
				return;
			}
			if (!(word_font is LogicalCompositeFont))
			{
				return;
			}
			LogicalCompositeFont font = (LogicalCompositeFont)word_font;
			BidiTypeResolver resolver = getResolver(rc);

			// the letters are in visual order here; the shaper wants them in logical order
			StringBuilder text = new StringBuilder();
			for (int i = m_letters.size() - 1; i >= 0; i--)
			{
				text.Append((char)m_letters.getAt(i).code_point);
			}

			ArrayList glyphs = new ArrayList();
			try
			{
				eBaseEmbeddingLevel level = (bidi_start_embedding_level % 2 == 1) ? eBaseEmbeddingLevel.rightToLeft : eBaseEmbeddingLevel.leftToRight;
				if (!rc.getShapingWrapper().Shape(level, word_font.getWindowsName(), text, glyphs))
				{
					return;
				}
			}
			catch (Exception e)
			{
				Logger.getLogger().warning("exception in shaping " + e.Message, e);
				return;
			}
			if (glyphs.Count == 0)
			{
				return;
			}

			ExtendedList<Letter> shaped = new ExtendedList<Letter>();
			foreach (object o in glyphs)
			{
				int glyph_index = Convert.ToInt32(o, CultureInfo.InvariantCulture);
				int code_point = font.getGlyphForIndex(glyph_index, true);
				Letter letter = new Letter(code_point, resolver.getType(code_point));
				letter.glyphIndex = glyph_index;
				letter.font_handle = word_handle;
				letter.font_size = getFontSize();
				letter.original_word = this;
				shaped.push_back(letter);
			}
			m_letters = shaped;
			adjustDiacriticHeight(word_font);
			calculateWidth(rc, null);
		}

		/// <summary>
		/// Raise or lower marks (diacritics) so that their anchor meets the anchor of the
		/// glyph they sit on.
		/// </summary>
		private void adjustDiacriticHeight(ILogicalFont font)
		{
			float size = getFontSize();
			for (int g = 0; g + 1 < m_letters.size(); g++)
			{
				Letter mark = m_letters.getAt(g);
				if (!font.isMark(mark.glyphIndex))
				{
					continue;
				}
				Letter baseglyph = m_letters.getAt(g + 1);
				int mark_class = font.getClassOfMark(mark.glyphIndex);
				if (mark_class == -1)
				{
					continue;
				}
				int r = font.getYAnchorOfMark(mark.glyphIndex);
				if (r == FontConstants.MARK_NOT_FOUND)
				{
					continue;
				}
				int u = font.getYAnchorOfBase(baseglyph.glyphIndex, mark_class);
				if (u == FontConstants.MARK_NOT_FOUND)
				{
					continue;
				}
				r = (int)((r / 2048f) * size * 1000);
				u = (int)((u / 2048f) * size * 1000);
				mark.diacritic_y_adjust = u - r;
			}
		}

		// ---------------------------------------------------------------------------------
		// splitting a run which does not fit on a line
		// ---------------------------------------------------------------------------------

		/// <summary>
		/// Keep the letters that fit in room and return the rest as a new run, or null if all
		/// fit (or, unless at_least_one_letter, none does). A mark stays with its base letter.
		/// </summary>
		public PCDATA shrinkAndReturnOverflow_NoHyphens(RenderingContext rc, int room, bool at_least_one_letter)
		{
			int count = m_letters.size();
			int width = 0;
			int keep = 0;
			while (keep < count && width + m_letters.getAt(keep).getWidth() <= room)
			{
				width += m_letters.getAt(keep).getWidth();
				keep++;
			}
			if (keep == 0 && at_least_one_letter)
			{
				keep = 1;
			}
			while (keep > 0 && keep < count && m_letters.getAt(keep).bidi_type == BidiType.NSM)
			{
				keep++;
			}
			if (keep == 0 || keep >= count)
			{
				return null;
			}
			return splitAt(rc, keep);
		}

		/// <summary>
		/// Break at the last soft hyphen at which the text before it and a printed hyphen fit
		/// in room; the soft hyphen becomes the printed hyphen. Without such a soft hyphen the
		/// run is split without a hyphen.
		/// </summary>
		public PCDATA shrinkAndReturnOverflow_SoftHyphenate(RenderingContext rc, int room, bool at_least_one_letter, HyphenCounts counts)
		{
			if (rc == null)
			{
				rc = getRC();
			}
			int printed = rc.Settings.PrintedSoftHyphen;
			int count = m_letters.size();
			int best = -1;
			int width = 0;
			for (int i = 0; i < count; i++)
			{
				Letter letter = m_letters.getAt(i);
				if (letter.code_point == SOFT_HYPHEN && i > 0 && i + 1 < count)
				{
					ILogicalFont font = rc.getFont(letter.font_handle != 0 ? letter.font_handle : getFontHandle());
					int hyphen_width = (font == null) ? 0 : font.getWidthOf(printed, 0, letter.font_size > 0 ? letter.font_size : getFontSize());
					if (width + hyphen_width <= room)
					{
						best = i;
					}
					else
					{
						break;
					}
				}
				width += letter.getWidth();
				if (width > room && best >= 0)
				{
					break;
				}
			}
			if (best < 0)
			{
				return shrinkAndReturnOverflow_NoHyphens(rc, room, at_least_one_letter);
			}
			Letter hyphen = m_letters.getAt(best);
			hyphen.code_point = printed;
			hyphen.bidi_type = getResolver(rc).getType(printed);
			hyphen.suppressed = false;
			ILogicalFont hfont = rc.getFont(hyphen.font_handle != 0 ? hyphen.font_handle : getFontHandle());
			hyphen.glyphwidth = (hfont == null) ? 0 : hfont.getWidthOf(printed, 0, hyphen.font_size > 0 ? hyphen.font_size : getFontSize());
			return splitAt(rc, best + 1);
		}

		/// <summary>
		/// Break after the last hyphen (ASCII or Unicode) at which the text up to and including
		/// it fits in room. Without such a hyphen the run is split without a hyphen.
		/// </summary>
		public PCDATA shrinkAndReturnOverflow_HardHyphenate(RenderingContext rc, int room, bool at_least_one_letter, HyphenCounts counts)
		{
			int count = m_letters.size();
			int best = -1;
			int width = 0;
			for (int i = 0; i < count; i++)
			{
				Letter letter = m_letters.getAt(i);
				width += letter.getWidth();
				if (width > room)
				{
					break;
				}
				if ((letter.code_point == '-' || letter.code_point == HYPHEN) && i > 0 && i + 1 < count)
				{
					best = i;
				}
			}
			if (best < 0)
			{
				return shrinkAndReturnOverflow_NoHyphens(rc, room, at_least_one_letter);
			}
			return splitAt(rc, best + 1);
		}

		/// <summary>
		/// Keep the first keep letters; the rest become a copy of this run which starts a new
		/// line, so it has no space at its start and is not yet positioned.
		/// </summary>
		private PCDATA splitAt(RenderingContext rc, int keep)
		{
			PCDATA overflow = (PCDATA)Clone();
			ExtendedList<Letter> head = new ExtendedList<Letter>();
			ExtendedList<Letter> tail = new ExtendedList<Letter>();
			for (int i = 0; i < m_letters.size(); i++)
			{
				if (i < keep)
				{
					head.push_back(m_letters.getAt(i));
				}
				else
				{
					Letter letter = m_letters.getAt(i);
					letter.original_word = overflow;
					tail.push_back(letter);
				}
			}
			m_letters = head;
			overflow.m_letters = tail;

			overflow.space_before = 0;
			overflow.inline_raw_space_start = 0;
			overflow.inline_retain_space_start = false;
			overflow.allocation_offset_left_edge = 0;
			overflow.content_offset_left_edge = 0;
			inline_raw_space_end = 0;
			inline_retain_space_end = false;

			recalculateWidth();
			overflow.recalculateWidth();
			return overflow;
		}
	}
}
