/*
 * Holds one run of letters that share a font handle and font size, and writes them as PDF
 * text-showing commands through a TextState. The first run of a line moves the text position and
 * opens a TJ array. Later runs only add an inter-word offset, and the last run closes the array
 * and flushes it through outputKerned. Letter adjustments become TJ numbers in thousandths of an
 * em. Letters become literal strings, or hex strings when the first letter's physical font is an
 * IUnicodeFont. The class also collects used fonts, decides whether two runs may be merged, and
 * draws underline, overline and line-through.
 */
using System;
using System.Text;
using ibex4.bidi;
using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {
    /// <summary>
    /// Single entity for output as i.e. Td Td Tf (text) commands.
    /// </summary>
    class Run: IEnumerateUsedFonts, IHasSubPriority {

        /// <summary>
        /// Shared counter that gives each new run a rising sub-priority. It is reset to zero once
        /// it reaches int.MaxValue, so values stay non-negative.
        /// </summary>
        static int __sequence;

        public Run(float fs, int font_handle, long the_creating_line_object_number) {
            _font_size = fs;
            fontHandle = font_handle;
            _text_in_pdf_format = null;
            // Records construction order. getSubPriority returns it as the ordering key, and
            // getSubSubPriority uses the start-edge offset as the secondary key.
            sub_priority = __sequence++;
            this.creating_line_object_number = the_creating_line_object_number;
            if (!(__sequence<int.MaxValue)) {
                __sequence = 0;
            }
        }

        public void push_back(Letter letter) {
            // The list is created lazily, so a run that never receives a letter keeps m_letters
            // null. isEmpty and the ExtendedList.empty checks treat null the same as an empty
            // list.
            if (m_letters == null) {
                m_letters = new ExtendedList<object>();
            }
            m_letters.push_back(letter);
        }

        public bool getHasThisFont(int font_handle) {
            return (this.fontHandle == font_handle);
        }

        public void setAllocationStartEdge(int offset_start_edge) {
            allocation_offset_start_edge = offset_start_edge;
        }

        public void setTransformToStartOfRun(Transform transform) {
            this._transform_to_start_of_run = transform;
        }


        public Transform getTransformToStartOfRun() {
            return _transform_to_start_of_run;
        }

        public int getSourceAreaWidthMps() {
            return run_allocation_ipd;
        }

        public float getCachedFontSize() {
            return this._font_size;
        }

        public void setOffsets(int word_allocation_offset_start_edge, int word_ascender) {
            allocation_offset_start_edge = word_allocation_offset_start_edge;
            ascender = word_ascender;
        }

        public ExtendedList<object> convertStringToLetters(RenderingContext rc, String text, int font_handle) {
            return convertStringToLetters(rc,  new StringBuilder(text), font_handle);
        }

        /// <summary>
        /// This could be either a unicode pdf string, or a byte pdf string without delimiters
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="text"></param>
        /// <param name="font_handle"></param>
        /// <returns></returns>
        public ExtendedList<object> convertStringToLetters(RenderingContext rc, StringBuilder text,int font_handle) {
            // Each UTF-16 char becomes one Letter, so a surrogate pair yields two letters. Every
            // letter gets the bidi type from the context's resolver and the same font handle. Null
            // text gives an empty list.
            const int start = 0;
            ExtendedList<object> letters = new ExtendedList<object>();
            if (text != null) {
                BidiTypeResolver resolver = rc.getBidiTypeResolver();
                for (int ii = start; ii < text.Length; ii++) {
                    int ch = text[ii];
                    BidiType type = resolver.getType(ch);
                    Letter l = new Letter(ch, type);
                    l.font_handle = font_handle;
                    letters.push_back(l);
                }
            }
            return letters;
        }

        /// <summary>
        /// Only the first letter's font decides the mode, so a run is escaped entirely as hex or
        /// entirely as a literal string.
        /// </summary>
        private bool getUsesUnicodeFont(RenderingContext rc) {
            if (ExtendedList<object>.empty(m_letters)) {
                return false;
            }
            Letter first_letter =(Letter)m_letters.first();
            if (first_letter == null) {
                return false;
            }
            RenderingContext rcx = rc;
            ILogicalFont font= rc.getFont( first_letter.font_handle);
            IPhysicalFont physfont =  rcx.getPhysicalFontFromLogicalFont(rc,first_letter.font_handle);
            return (physfont != null) && (physfont is IUnicodeFont);
        }

        public StringBuilder escapeTextInPlace(RenderingContext rc, ExtendedList<object> source_letters) {
            if (getUsesUnicodeFont(rc)) {
                return escapeTextInPlaceUnicode(rc, source_letters);
            }
            return escapeTextInPlaceNonUnicode(source_letters);
        }

        /// <summary>
        /// The physical font is looked up again only when a letter's font handle differs from the
        /// previous letter's. Letters whose physical font is null or not an IUnicodeFont add
        /// nothing to the output.
        /// </summary>
        public StringBuilder escapeTextInPlaceUnicode(RenderingContext rc, ExtendedList<object> source_letters) {
            StringBuilder sb = new StringBuilder();
            IPhysicalFont physfont = null;
            int font_handle = 0;
            for (int ii = 0; ii < source_letters.size(); ii++) {
                Letter l = (Letter)source_letters.getAt(ii);
                if (l != null) {
                    if ((physfont == null)||(font_handle!=l.font_handle)) {
                        ILogicalFontRO log_font = rc.getFont(l.font_handle);
                        physfont = rc.getPhysicalFontFromLogicalFont(rc, log_font);
                        font_handle = l.font_handle;
                    }
                    if (physfont != null ) {
                        if ( physfont is IUnicodeFont) {
                            IUnicodeFont uf = (IUnicodeFont)physfont;
                            int translated = uf.translate(l);
                            sb.Append(ibex4.utils.CharUtils.expandcharCode(translated));
                        }
                    }
                }
            }
            return sb;
        }

        /// <summary>
        /// Builds the body of a PDF literal string without its delimiters. Chars 128-255 become
        /// three-digit octal escapes, for example 233 becomes \351. Chars above 255 become \000,
        /// and parentheses and backslash are escaped with a backslash.
        /// </summary>
        public StringBuilder escapeTextInPlaceNonUnicode(ExtendedList<object> source_letters) {
            StringBuilder sb = new StringBuilder();
            for (int ii = 0; ii < source_letters.size(); ii++) {
                Letter l = (Letter)source_letters.getAt(ii);

                char ch = (char)(l.code_point);
                if (ch > 127) {
                    String ss = (ch > 255) ? "000" : System.Convert.ToString(ch, 8); // no code in a single-byte font: notdef
                    sb.Append('\\').Append(ss);
                }
                else if (ch == '(' || ch == ')' || ch == '\\') {
                    sb.Append('\\').Append(ch);
                }
                else {
                    sb.Append(ch);
                }
            }
            return sb;
        }


        /// <summary>
        /// The opening bracket is written only when is_first and the closing bracket only when
        /// is_last. Consecutive runs of one line therefore share a single TJ array, with runs in
        /// between adding only strings and numbers.
        /// </summary>
        void escapeText(RenderingContext rc, bool is_first, bool is_last, bool is_unicode_font) {
            _text_in_pdf_format = new StringBuilder();
            if (is_first) {
                _text_in_pdf_format.Append("[");
            }
            if (!ExtendedList<object>.empty(m_letters)) {

                ExtendedList<object> letters_later = new ExtendedList<object>();
                int[] ba = new int[2];
                int acc_after=0;
                int ii = 0;
                int net_offset=0;
                foreach (Letter letter in m_letters) {

                    // ba[0] holds this letter's before-adjustment. ba[1] is carried in acc_after
                    // and added to the next letter's offset.
                    getAdjustmentThousandsthsOfEM(letter,ba);
                    net_offset = ba[0] + acc_after;
                    acc_after = ba[1];
                    if (net_offset!=0) {

                        // Pending letters are flushed as one delimited string before the number,
                        // so the offset lands between the right glyphs.
                        if (!letters_later.empty()) {
                           StringBuilder tmp_later= escapeTextInPlace(rc,letters_later);
                            _text_in_pdf_format.Append(getStartDelimiter(is_unicode_font)).Append(tmp_later).Append(getEndDelimiter(is_unicode_font));
                            letters_later.clear();
                        }

                        int tk_first = net_offset;
                        // Large offsets are split into chunks of 32000. For example, 70000 is
                        // written as -32000 -32000 and then -6000.
                        while (tk_first>32000) {
                            _text_in_pdf_format.Append(" -32000");
                            tk_first -= 32000;
                        }
                        // The sign is flipped because a positive TJ number moves the next glyph
                        // left in PDF. A positive adjustment therefore widens the gap.
                        _text_in_pdf_format.Append(" ").Append(-tk_first);
                        ii++;
                    }
                    letters_later.push_back(letter);
                }

                if (!letters_later.empty()) {
                    StringBuilder tmp= escapeTextInPlace(rc,letters_later);
                    _text_in_pdf_format.Append(getStartDelimiter(is_unicode_font)).Append(tmp).Append(getEndDelimiter(is_unicode_font));
                }

            }
            if (is_last) {
                _text_in_pdf_format.Append("]");
            }
        }


        public string getStartDelimiter(bool is_unicode_font) {
            if (is_unicode_font) {
                return "<";
            }
            return "(";
        }

        public string getEndDelimiter(bool is_unicode_font) {
            if (is_unicode_font) {
                return ">";
            }
            return ")";
        }

        public bool isEmpty() {
            return m_letters == null || m_letters.size()==0;
        }


        /// <summary>
        /// Adds each distinct logical font used by the letters to putHere, with the font as both
        /// key and value. The font is looked up only when the handle changes from the previous
        /// letter's.
        /// </summary>
        public virtual void getFonts(RenderingContext rc, ExtendedMap<object,object> putHere) {
            if (ExtendedList<object>.empty(m_letters)) {
                return;
            }
            int t_handle = FONT_HANDLE_UNASSIGNED;
            foreach (Letter letter in m_letters) {
                if (t_handle == FONT_HANDLE_UNASSIGNED || t_handle != letter.font_handle) {
                    t_handle = letter.font_handle;
                    ILogicalFontRO fd = rc.getFont(letter.font_handle);
                    if (fd != null) {
                        putHere[fd] = fd;
                    }
                }
            } //foreach
        }

        //beforeAfter are in thouusandsths of an m space
        public void getAdjustmentThousandsthsOfEM(Letter letter, int[] beforeAfter) {
            // Divides the letter's total adjustment by the font size to get thousandths of an em;
            // 600 at size 12 gives 50. A null letter or zero size leaves the array as it was.
            if (letter == null || _font_size==0f) {
                return;
            }
            int adjust_before = letter.getTotalAdjustment();
            beforeAfter[0] = (int)(adjust_before / this._font_size);

        }

        public int getSubPriority()
        {
            return sub_priority;
        }

        public int getSubSubPriority()
        {
            return this.allocation_offset_start_edge;
        }

        /// <summary>
        /// font not the unicode one
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public ILogicalFont getLogicalFont(RenderingContext rc) {
            ILogicalFont fd = rc.getFont(fontHandle);
            return fd;
        }

        //false if we need to write '1 Tz'
        public bool establishFont(RenderingContext rc, TextState pts) {
            ILogicalFont fd = rc.getFont(getFirstFontHandle());
            RenderingContext rcx = rc;
            IPhysicalFont font = rcx.getPhysicalFontFromLogicalFont(rc,fd);

            bool isBold = fd != null && fd is BoldFontShim;
            pts.setFont(rc,font, _font_size,isBold);
            return isBold;
        }

        /// <summary>
        /// Same as the overload above, but it uses the given handle instead of the first letter's.
        /// </summary>
        public bool establishFont(RenderingContext rc, TextState pts,int fontHandle) {
            ILogicalFont fd = rc.getFont(fontHandle);
            RenderingContext rcx = rc;
            IPhysicalFont font = rcx.getPhysicalFontFromLogicalFont(rc,fd);

            bool isBold = fd != null && fd is BoldFontShim;
            pts.setFont(rc,font, _font_size,isBold);
            return isBold;
        }

        public bool establishColor(RenderingContext rc, TextState pts) {
            // A null or transparent colour leaves the text state's colour untouched. The result
            // tells the caller whether a colour was set.
            bool has_set_color = false;
            if (this.color != null && !this.color.getIsTransparent()) {
                pts.setNonStrokingColor(rc,this.color);
                has_set_color = true;
            }
            return has_set_color;
        }

        public FOColour getColor(){
            return this.color;
        }

        public bool writeAsPDF(RenderingContext rc, TextState pts, bool is_first, bool isLast, Run prevWord) {
            return writeAsPDF(rc, pts, is_first, isLast, prevWord,false);
        }

        /// <summary>
        /// Returns true when a position command was written, either a text move for the first run
        /// or an inter-word offset for a later run. An empty run that is both first and last writes
        /// nothing.
        /// </summary>
        public bool writeAsPDF(RenderingContext rc, TextState pts, bool is_first, bool isLast, Run prevWord,bool inverted) {
            bool end_with_tm = false;
            bool isUnicode = getUsesUnicodeFont(rc);
            if (is_first && isLast) {
                if (ExtendedList<object>.empty(m_letters)) {
                    return end_with_tm;
                }
            }

            if (!ExtendedList<object>.empty(m_letters)) {
                Letter l = (Letter)m_letters.first();
                // Negative first-letter adjustments are ignored when placing the start of the
                // line.
                int net_adjust = System.Math.Max(0, l.getTotalAdjustment());
                if (is_first) {


                    // Offsets are scaled by 0.001 and the y move goes down by the ascender. A
                    // start edge of 36000 with ascender 9000 moves to 36 and -9.
                    pts.textMoveTo(rc, (allocation_offset_start_edge + net_adjust) * 0.001f, -ascender * 0.001f, inverted);

                    end_with_tm = true;
                }
                else if (prevWord != null) {
                    // The gap is measured from the previous run's end to this run's start, then
                    // expressed per unit of font size. A previous run with start 0 and width
                    // 20000, followed by this start at 23000 at size 10, gives 300.
                    float dif = prevWord.allocation_offset_start_edge + prevWord.run_allocation_ipd;
                    float tjx = allocation_offset_start_edge - dif;
                    if (this._font_size != 0f && tjx != 0f) {
                        tjx = tjx / this._font_size;
                    }
                    if (tjx > 0f) {
                        // As with letter offsets, the gap is emitted in chunks of at most 32000
                        // either way before the remainder.
                        while (tjx > 32000) {
                            pts.offsetBetweenWords(rc, 32000);
                            tjx -= 32000;
                        }
                    }
                    else if (tjx < 0f) {
                        while (tjx < -32000) {
                            pts.offsetBetweenWords(rc, -32000);
                            tjx += 32000;
                        }
                    }

                    pts.offsetBetweenWords(rc, tjx);

                    end_with_tm = true;
                }

                escapeText(rc, is_first, isLast, isUnicode);
                rc.write(_text_in_pdf_format);

                // Only the last run flushes through outputKerned, which matches escapeText writing
                // the closing bracket only when is_last.
                if (isLast) {
                    pts.outputKerned(rc);
                }

            }
            return end_with_tm;
        }

        /// <summary>
        /// Returns FONT_HANDLE_UNASSIGNED (-1) for an empty run.
        /// </summary>
        public virtual int getFirstFontHandle() {
            if (ExtendedList<object>.empty(m_letters)) {
                return FONT_HANDLE_UNASSIGNED;
            }
            Letter l =(Letter) m_letters.first();
            return l.font_handle;
        }


        /// <summary>
        /// Two runs may be treated as one only if all of these hold: they come from the same line
        /// object, the other is not a diacritic, and their size, font handle and baseline shift
        /// match. Their colours must be equal or both null, and this run must not be justified.
        /// </summary>
        public bool getHasSameFontandFontSizeandYAndHasZeroRotation(Run other) {
            if (other == null) {
                return false;
            }
            if (other.creating_line_object_number != creating_line_object_number) {
                return false;
            }
            if (other.is_a_diacritic) {
                return false;
            }
            if (other._font_size != _font_size) {
                return false;
            }
            if (other.fontHandle != fontHandle) {
                return false;
            }
            if (other.baseline_shift != baseline_shift) {
                return false;
            }
            if (this.color == null && other.color == null) {
                // same color
            }
            else {
                if (this.color == null) {
                    return false;
                }
                if (other.color == null) {
                    return false;
                }
                if (!this.color.Equals(other.color)) {
                    return false;
                }
            }
            if (this.justified) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws each requested decoration only when the decoration string exactly matches
        /// "underline", "overline" or "line-through".
        /// </summary>
        public void writeUnderlinesAndStrikeThrough(RenderingContext rc, TextState pts) {
            bool underline = false;
            if ("underline".Equals(decoration_underline)) {
                underline = true;
            }
            bool line_through = false;
            bool overline = false;
            if ("overline".Equals(decoration_overline)) {
                overline = true;
            }
            if ("line-through".Equals(decoration_linethrough)) {
                line_through = true;
            }
            if (!underline && !overline && !line_through) {
                return;
            }
            int underline_thickness = 0;
            int underline_position = 0;
            int overline_thickness = 0;
            int overline_position = 0;
            int linethrough_position = 0;
            int linethrough_thickness = 0;


            ILogicalFont font = rc.getFont(this.getFirstFontHandle());
            if (underline) {
                // Without usable font metrics the defaults apply: thickness 200 and position 1200.
                // Otherwise font metrics are multiplied by the font size.
                underline_thickness = 200;
                if (font != null) {
                    float ut = font.getUnderlineThickness();
                    if (ut > 0f) {
                        underline_thickness = (int)(ut * this._font_size);
                    }
                }

                underline_position = 1200;
                if (font != null) {
                    float ut = -font.getUnderlineOffset();
                    underline_position = (int)(ut * this._font_size);
                }

            }

            if (overline) {
                overline_thickness = 200;
                if (font != null) {
                    float ot = font.getOverlineOffset();
                    if (ot > 0f) {
                        overline_thickness = (int)(ot * this._font_size);
                    }
                }

                overline_position = 0;
                if (font != null) {
                    // With a font, the overline sits one em up; at size 10 that is -10000. Without
                    // a font it stays at 0.
                    overline_position = (int)(this._font_size * -1000f);
                }
            }


            if (line_through) {
                line_through = true;
                linethrough_thickness = 100;
                // The default strike position is 0.35 em; at size 10 this is 3500. The font's
                // strikeout offset replaces it only when the font reports a positive strikeout
                // thickness.
                linethrough_position = (int)(this._font_size * 1000f * .35);
                if (font != null) {
                    float lt = font.getStrikeoutThickness();
                    if (lt > 0f) {
                        linethrough_thickness = (int)(lt * this._font_size);
                        //there is so much that seems wrong here vs, say, VeraMono
                        int off = font.getStrikeoutOffset();
                        linethrough_position = (int)(off * this._font_size);
                    }
                }
            }
            if (underline || line_through || overline) {
                if (m_letters != null && m_letters.size() > 0) {
                    // The translate to the run's start is wrapped in push and pop, so it does not
                    // shift later drawing.
                    pts.pushGraphicsState(rc);
                    pts.translate(rc, this.getTransformToStartOfRun());

                    Letter l = (Letter)m_letters.first();
                    float adjust = l.getTotalAdjustment();

                    if (line_through) {
                        FOColour col = this.color;
                        int ss2 = this.ascender;
                        pts.handleStrikethrough(rc, ss2,allocation_offset_start_edge, _font_size, linethrough_position, run_allocation_ipd, linethrough_thickness, col);
                    }

                    if (underline) {
                        FOColour col = this.color;
                        int ss2 = this.ascender;
                        pts.handleUnderline(rc, ss2,allocation_offset_start_edge, underline_position, run_allocation_ipd, underline_thickness, col);
                    }

                    if (overline) {
                        FOColour col = this.color;
                        int ss2 = this.ascender;
                        pts.handleOverline(rc, ss2,allocation_offset_start_edge, overline_position, run_allocation_ipd, overline_thickness, col);
                    }
                    pts.popGraphicsState(rc);
                }
            }

        }

        public ExtendedList<object> getLetters() {
            return m_letters;
        }

        public int getLocalSpaceStartOffset()
        {
            return allocation_offset_start_edge;
        }


        public int getLocalSpaceBeforeOffset() {
            return 0 - ascender;
        }

        public string getUid() {
            return this.uid;
        }

        public bool getSourceWasRoot() {
            return this.source_was_root;
        }

        /// <summary>
        /// Marks "no font" for getFirstFontHandle and getFonts.
        /// </summary>
        protected int FONT_HANDLE_UNASSIGNED = -1;

        public static  FOColour BLACK = ColorFactory.make("black");

        Transform _transform_to_start_of_run;

        int sub_priority;

        public bool is_a_diacritic = false;

        public float _font_size;
        
        public int fontHandle;

        public bool justified;

        public StringBuilder _text_in_pdf_format;

        /// <summary>
        /// BEFORE and AFTER are the indices 0 and 1 of the beforeAfter array.
        /// </summary>
        public const int BEFORE = 0;
        public const int AFTER = 0 + 1;

        ExtendedList<object> m_letters;

        /// <summary>
        /// this is the object number of the Page obj that creates this run. zero not set yet
        /// </summary>
        public long creating_line_object_number;

        //These are set by the toMPPointsTree method
        public int allocation_offset_start_edge;

        /// <summary>
        /// The ascender is subtracted to place the baseline below the top of the allocation.
        /// getLocalSpaceBeforeOffset returns it negated.
        /// </summary>
        public int ascender;
        /// <summary>
        /// This is the run's width, used for the gap to the next run and the length of decorations.
        /// </summary>
        public int run_allocation_ipd;
        public int run_allocation_bpd; //<---- unusedish.
        public string decoration_underline;
        public string decoration_overline;
        public string decoration_linethrough;

        public string uid;
        /// <summary>
        /// Used only by the merge check; two runs with different shifts are never combined.
        /// </summary>
        public int baseline_shift;
        public FOColour color;
        public bool source_was_root;

    }

}
