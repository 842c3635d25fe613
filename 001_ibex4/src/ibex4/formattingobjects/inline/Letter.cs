/*
 * Carries one character through layout: its code point, bidi type and font handle. It also holds
 * the glyph width and the separate spacing adjustments. The adjustments add up to the letter's
 * width and to the offsets written before it in PDF text. Letters can be copied field by field or
 * cloned shallowly, and can be upper- or lower-cased in place.
 */
using ibex4.constants;
using ibex4.svg.nodes;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline {

    internal class Letter : System.ICloneable {

        /// <summary>
        /// A vertical offset in the same units as the width fields; the copy constructor copies it.
        /// </summary>
        public int diacritic_y_adjust = 0;
        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public float stretch = 1f;


        /// <summary>
        /// Every unicode char has a code point. Some codepoints must be represented by TWO
        /// chars in a string eg \uD800\uDC02
        /// </summary>
        /// <param name="inc_code_point"></param>
        /// <param name="inc_bidi_type"></param>
        public Letter(int inc_code_point, BidiType inc_bidi_type) {
            code_point = inc_code_point;
            bidi_type = inc_bidi_type;
        }

        /// <summary>
        /// Copies the layout fields but not suppressed, original_word or original_tspan, which stay
        /// false and null on the copy.
        /// </summary>
        public Letter(Letter other) {
            glyphIndex = other.glyphIndex;
            code_point = other.code_point;
            glyphwidth = other.glyphwidth;
            kerning = other.kerning;
            diacritic_y_adjust = other.diacritic_y_adjust;
            letterspacing = other.letterspacing;
            compression = other.compression;
            alignment = other.alignment;
            bidi_type = other.bidi_type;
            font_handle = other.font_handle;
            font_size = other.font_size;
            stretch = other.stretch;
            notdef = other.notdef;
        }

        /// <summary>
        /// MemberwiseClone copies every field, so original_word and original_tspan refer to the
        /// same objects as the source.
        /// </summary>
        public object Clone() {
            Letter clonedLetter = null;
            clonedLetter = (Letter)MemberwiseClone();
            return clonedLetter;
        }

        /// <summary>
        /// The glyph width plus every adjustment; getTotalAdjustment is the same sum without the
        /// glyph width.
        /// </summary>
        public int getWidth() {
            return glyphwidth + kerning + letterspacing + compression + alignment;
        }

        public int getTotalAdjustment() {
            return kerning + letterspacing + compression + alignment;
        }

        /// <summary>
        /// True for space (32) and zero-width space (8203) only.
        /// </summary>
        public bool getIsWhiteSpace(){
            return (this.code_point == 32 || this.code_point == 8203);
        }

        /// <summary>
        /// Other transform values leave the code point unchanged.
        /// </summary>
        public void transform(eTextTransform effect) {
            if (eTextTransform.uppercase == effect) {
                code_point = StringHelper.getUppercaseCharacter(code_point);
            }
            else if (eTextTransform.lowercase == effect) {
                code_point = StringHelper.getLowercaseCharacter(code_point);
            }
        }

        //Should never normally be used
        public int getUnicodeSurrogatedCodePoint() {
            return code_point;
        }

        /// <summary>
        /// True for Hangul syllables and the CJK ideograph blocks with their extensions,
        /// compatibility ideographs, radicals supplement, symbols and punctuation, strokes and
        /// ideographic description characters.
        /// </summary>
        public bool get_is_korean() {
            if (code_point >= 0xAC00 && code_point <= 0xD7AF)  //0xAC00-0xD7AF
                return true;
            if (code_point >= 0x4E00 && code_point <= 0x9FFF)  //0x4E00-0x9FFF
                return true;
            if (code_point >= 0x3400 && code_point <= 0x4DBF)  //0x3400-0x4DBF
                return true;
            if (code_point >= 0x20000 && code_point <= 0x2A6DF)  //0x20000-0x2A6DF
                return true;
            if (code_point >= 0x2A700 && code_point <= 0x2B73F)  //0x2A700-0x2B73F
                return true;
            if (code_point >= 0x2B740 && code_point <= 0x2B81F)  //0x2B740-0x2B81F
                return true;
            if (code_point >= 0xF900 && code_point <= 0xFAFF)  //0xF900-0xFAFF
                return true;
            if (code_point >= 0x2E80 && code_point <= 0x2EFF)  // r"\u2E80-\u2EFF",
                return true;
            if (code_point >= 0x3000 && code_point <= 0x303F)  // r"\u3000-\u303F",
                return true;
            if (code_point >= 0x31C0 && code_point <= 0x31EF)  // r"\u31C0-\u31EF",
                return true;
            if (code_point >= 0x2FF0 && code_point <= 0x2FFF)  // r"\u2FF0-\u2FFF"
                return true;
            return false;
        }

        public int glyphIndex;

        /// <summary>
        /// Not necessarily just 16bits--could contain two chars- or enough bits to express a translated code
        /// </summary>
        public int code_point;

        /// <summary>
        /// The spacing fields are summed by getWidth and getTotalAdjustment. Run divides that sum
        /// by the font size to get TJ offsets.
        /// </summary>
        public int glyphwidth;
        public int kerning;
        public int letterspacing;
        public int compression;
        public int alignment;
        public BidiType bidi_type;

        public int font_handle;
        public float font_size;

        public bool notdef;
        public bool suppressed;

        public InlineLevelNode original_word;
        public TSpanNode original_tspan;
    }
}
