using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ibex4.bidi;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg.properties;
using ibex4.utils;
using ibex4.utils.helpers;



namespace ibex4.svg.nodes
{
	/// <summary>
	/// A run of SVG text. It holds the raw characters in m_buffer and, after shaping, one Letter
	/// per glyph in letters.
	/// </summary>
	class TSpanNode : Node
	{
		private float _length_mps;

		/// <summary>
		/// Returns true as soon as one character needs bidi reordering or shaping. If none does,
		/// including when the buffer is empty, the base class decides.
		/// </summary>
		public override bool NeedCharacterShaping()
		{
		    BidiTypeResolver btr = new BidiTypeResolver();
		    string buffer = m_buffer.ToString();
		    for ( int i=0; i<buffer.Length;i++ ) {
	            char c = buffer[i];
	            if ( btr.getRequiresBidiOrShaping(c) ) return true;
		    }
		    return base.NeedCharacterShaping();
		}

		/// <summary>
		/// Only the insertion point is carried over. Text, letters and forced_length are not
		/// copied, and the calculated length starts at zero.
		/// </summary>
		public TSpanNode Clone()
		{
			var ns = new TSpanNode();
			ns.m_insertion_point = m_insertion_point;
			ns._length_mps = 0.0f;
			return ns;
		}

		/// <summary>
		/// Scans letters, but the guard tests the buffer, so an empty buffer gives false even if
		/// letters is not empty.
		/// </summary>
		public bool getIsArabicNotANumeral(BidiTypeResolver btr)
		{
			if (empty())
			{
				return false;
			}

			foreach (Letter letter in letters)
			{
				if (btr.getIsArabicNotANumeral(letter.code_point))
				{
					return true;
				}
			}
			return false;

		}

		public bool empty()
		{
			return (m_buffer == null) ||
				   (m_buffer.Length == 0);
		}

		public void setCalculatedLengthMps(float arg)
		{
			_length_mps = arg;
		}

		public float getCalculatedLengthMps()
		{
			return _length_mps;
		}

		SvgPoint m_insertion_point;

		public void setCalculatedInsertionPoint(float text_insert_point_x,
							float text_insert_point_y)
		{
			m_insertion_point = new SvgPoint(text_insert_point_x, text_insert_point_y);
		}

		public SvgPoint getInsertionPoint()
		{
			return m_insertion_point;
		}

		StringBuilder m_buffer = new StringBuilder();

		public NumericProperty forced_length = null;

		public ExtendedList<Letter> letters = new ExtendedList<Letter>();

		public void append(string str)
		{
			m_buffer.Append(str);
		}

		public string getBuffer()
		{
			return m_buffer.ToString();
		}

		/// <summary>
		/// Strips whitespace from the front. Returns true when the buffer ends up empty (or is
		/// null), which tells the caller to keep stripping in the next span. Returns false once a
		/// non-space character is reached.
		/// </summary>
		public bool removeLeadingSpaces()
		{
			if (m_buffer == null)
			{
				return true;
			}

			while (m_buffer.Length > 0)
			{
				char c = m_buffer[0];

				if (ibex4.utils.helpers.CharHelper.IsWhiteSpace(c))
				{
					m_buffer.Remove(0, 1);
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Collapses each whitespace run to its first character, and the state carries across
		/// spans: previous_was_space comes from the prior span and the return value feeds the next.
		/// With false in, "a  b " becomes "a b " and returns true. With true in, leading whitespace
		/// is dropped entirely. An empty span passes the flag through unchanged.
		/// </summary>
		public bool removeConsecutiveSpaces(bool previous_was_space)
		{
			if (empty())
			{
				return previous_was_space;
			}

			var newmBuffer = new StringBuilder();

			for (int i = 0; i < m_buffer.Length; i++)
			{
				char c = m_buffer[i];

				if (ibex4.utils.helpers.CharHelper.IsWhiteSpace(c))
				{
					if (previous_was_space)
					{
						continue;
					}

					newmBuffer.Append(c);
					//
					// put any new character back - 
					// fixes the 'invisible css content'
					//
					previous_was_space = true;
					continue;
				}

				previous_was_space = false;
				newmBuffer.Append(c);
			}

			m_buffer = newmBuffer;
			return previous_was_space;
		}

	    public override string getTypeName()
        {
            return "tspan";
        }

	    private int getFirstFontHandle(RenderingContext rc)
	    {
	        return SvgRenderer.getFontHandleAndFontSize(rc, this).font_handle;
	    }

	    /// <summary>
		/// ShapeOneWord 
		/// 
		/// Shape this tspan.
		/// This is a fairly complicated piece of procedural code.
		/// </summary>
		/// <param name="rc"></param> The `rendering context'
		/// <param name="bidi_start_embedding_level"></param>
		public void ShapeOneWord(RenderingContext rc, int bidi_start_embedding_level, string writing_mode)
		{
			//
			// The set of characters that are to be shaped are now available.
			// The characters to be shaped are in the buffer.
			// The rest of the process can be summarised as follows.
			//
			//	From the list of font handles, extract a FontWrapper.
			//	From the FontWrapper extract a composite font.
			//	Modify the text to bring it in line 
			//	with what the shaping engine needs.
			//
			//	Shape.
			//	Modify the text arrangement.
			//
			ILogicalFont mFont = rc.getFont(getFirstFontHandle(rc));

			if (mFont == null)
			{
				ibex4.logging.Logger.getLogger().warning("no font found shaping word");
			}

			// Working copy, because letters is cleared and refilled once shaping succeeds.
			var str = new ExtendedList<Letter>();

			str.add_range(letters);

			BidiTypeResolver btr = rc.getBidiTypeResolver();

			try
			{
				if ((mFont != null) && (mFont is LogicalCompositeFont))
				{
					string windows_name = mFont.getWindowsName();

					ArrayList glyphlist = new ArrayList();

					try
					{
						var sw = rc.getShapingWrapper();
						char[] codepoints = new char[str.size()];

						Letter[] lett = new Letter[str.size()];

						int ii = 0;

						foreach (Letter c in str)
						{
							// Each code point is cast to a single UTF-16 char.
							codepoints[ii] = (char)c.code_point;
							lett[ii++] = c;
						}

						var text = new StringBuilder(new string(codepoints, 0, codepoints.Length));

						// The shaper is given the text reversed, last character first.
						var text2 = new StringBuilder();
						for (int i = text.Length - 1; i >= 0; --i)
							text2.Append(text[i]);


						// The base direction is right-to-left only for writing mode "rl-tb". Any
						// other value, including null, gives left-to-right.
						eBaseEmbeddingLevel be = eBaseEmbeddingLevel.leftToRight;
						if ("rl-tb".Equals(writing_mode))
						{
							be = eBaseEmbeddingLevel.rightToLeft;
						}

						bool success = sw.Shape(be, windows_name,
													  text2, glyphlist);

						// Returning here skips the buffer rebuild below, so on failure both
						// letters and the buffer stay as they were.
						if (!success)
						{
							ibex4.logging.Logger.getLogger().info(
							"Shaping failed");
							return;
						}

						// Cleared only after a successful shape, so a failed shape never loses the
						// original letters.
						letters.clear();

						//
						// populate the TSpanNode with a new set of letters
						//
						var font = (LogicalCompositeFont)mFont;

						var new_letters = new ExtendedList<object>();
						var new_letters_text = new ExtendedList<object>();

						int jj = 0;

						foreach (object o in glyphlist)
						{
							// Each glyphlist entry is a glyph index. The letter's code point
							// becomes whatever the font maps that glyph back to, truncated to 16
							// bits.
							int instruction_to_glyph_index = Convert.ToInt32(o, ByteHelper.NZFormat);

							int new_codepoint = (ushort)font.getGlyphForIndex(instruction_to_glyph_index, true);

							var new_letter = new Letter(new_codepoint, btr.getType(new_codepoint));
							new_letter.glyphIndex = instruction_to_glyph_index;
							new_letter.alignment = 0;
							new_letter.original_tspan = this;
							letters.push_back(new_letter);
							jj++;
						}

						// Both passes work on the freshly built letters, so they must run after
						// the loop above.
						PostShapingFixup(rc);
						AdjustDiacriticHeight(rc, mFont);
					}
					catch (Exception e)
					{
						// Logged and swallowed. If this fires after letters.clear(), letters may
						// be partly rebuilt and the buffer below reflects that.
						Logger.getLogger().warning(e);
					}
				}
			}
			catch (Exception e)
			{
				ibex4.logging.Logger.getLogger().warning("exception in shaping " + e.Message, e);
			}

			//
			// Copy the shaping results back into the inline spans.
			//
			m_buffer.Clear();

			foreach (Letter letter in letters)
			{
				m_buffer.Append((char)letter.code_point);
			}
		}

		/// <summary>
		/// PostShapingFixup
		/// 
		/// Remove unusual aspects relating to shaping glyphs from
		/// different glyph tables.
		/// </summary>
		/// <param name="rc"></param>
		protected void PostShapingFixup(RenderingContext rc)
		{
			// Skips when the buffer is empty, whatever letters holds.
			if (empty())
			{
				return;
			}

			int index = 0;

			int size = letters.Count;

			foreach (Letter letter in letters)
			{
				/*  Check size to ensure that the end of the array is not exceeded.
					This is done primarily because this routine examines 
					subsequent glyphs to fix issues, even if 
					the letter itself does not need to be fixed
					This is for Arabic shaping.
				*/
				if (index + 1 < size)
				{
					var u = rc.getFont(letter.font_handle);

					if (u != null)
					{
						// Only letters whose own font lacks the code point are remapped.
						// Presentation-form marks become the combining mark, treated as
						// non-spacing with zero width. 0x0621 keeps its code point but also
						// becomes a zero-width NSM. 0xfe73, 0xfe75 and 0xfe77 are left untouched.
						if (!u.getSupportsCodePoint(letter.code_point))
						{
							switch (letter.code_point)
							{
								case 0xfe70:
								case 0xfe71:
									letter.code_point = 0x064b; // fathatan
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe72:
									letter.code_point = 0x064c; // dammatan
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe74:
									letter.code_point = 0x064d; // kasratan
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe76:
									letter.code_point = 0x064e; // fatha
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe78:
								case 0xfe79:
									letter.code_point = 0x064f; // damma
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe7a:
								case 0xfe7b:
									letter.code_point = 0x0650; // kasra
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe7c:
								case 0xfe7d:
									letter.code_point = 0x0651; // shadda
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe7e:
								case 0xfe7f:
									letter.code_point = 0x0652; // sukun
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0x0621:
									letter.code_point = 0x0621; // hamza
									letter.bidi_type = BidiType.NSM;
									letter.glyphwidth = 0; // presentation forms have a width - force it to 0 or the NSM rules will position this wrong.
									break;
								case 0xfe73:
									break;
								case 0xfe75:
									break;
								case 0xfe77:
									break;
							}
						}
					}
				}
				++index;
			}
		}

		protected void AdjustDiacriticHeight(RenderingContext rc, ILogicalFont font)
		{
			///////////////////////////////////////////////////
			// Get the size of the font.
			// Determine the y shift required to make the mark align.
			// This is a late-modification.
			///////////////////////////////////////////////////
			if (font == null) return;
			if (letters == null) return;
			if (letters.empty()) return;

		    // Uses the same font and size lookup as shaping, so the scaling matches the shaped
		    // run.
		    var font_data = SvgRenderer.getFontHandleAndFontSize(rc, this);
            float font_size_points = font_data.font_size_pts;

			for (var g = 0; g < letters.size(); g++)
			{
				var L = letters[g];

				//
				//	Check to see if this glyph is marked.
				//
				if (font.isMark(L.glyphIndex)) { 

					int NextIndex = g + 1;
    
					if ( NextIndex>=0 && NextIndex<letters.size() )
					{
					    Letter M = letters[NextIndex];
						int YBaseRelative = font.getClassOfMark(L.code_point);
						int markclass = font.getClassOfMark(L.glyphIndex);
						int baseclass = font.getClassOfMark(L.glyphIndex);

						// Skipped when the mark has no class (-1). Letters where either anchor is
						// MARK_NOT_FOUND keep their existing diacritic_y_adjust.
						if (baseclass != -1) 
						{
							int r = font.getYAnchorOfMark(L.glyphIndex);
                            if (!(r == FontConstants.MARK_NOT_FOUND))
                            {
                                // Anchors are scaled at 2048 units per em to thousandths of a
                                // point. For example, anchor 1024 at 12pt gives
                                // (1024/2048)*12*1000 = 6000.
                                r = (int)((r / 2048f) * font_size_points * 1000);

                                int u = font.getYAnchorOfBase(M.glyphIndex, baseclass);
                                if (!(u == FontConstants.MARK_NOT_FOUND))
                                {
                                    u = (int)((u / 2048f) * font_size_points * 1000);

                                    // Both branches store u - r. For example, base 6000 and mark
                                    // 4000 give +2000, which moves the mark up to the base anchor.
                                    if (r < u)
                                    {
                                        L.diacritic_y_adjust = u - r;
                                    }
                                    else
                                    {
                                        L.diacritic_y_adjust = -(r - u);
                                    }
                                }
                            }
                        }
					}
				}
			}
           }
	}
}
