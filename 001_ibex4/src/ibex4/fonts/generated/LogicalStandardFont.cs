/*
 * Base logical font for the standard Type1 fonts. It reports neither symbol nor Unicode, has no
 * mark glyphs, and answers decoration and script offsets from fixed constants rather than font
 * data.
 */
using ibex4.collections;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.utils;
namespace ibex4.fonts.generated
{
    abstract class LogicalStandardFont : LogicalType1FontBase
    {
        public override bool getIsSymbol()
        {
            return false;
        }
        public override bool getIsUnicode()
        {
            return false;
        }
        /// <summary>
        /// These fixed values are returned by the overrides below; none is read from a font.
        /// </summary>
        public const int DEFAULT_UNDERLINE_THICKNESS = 73; 
        public const int DEFAULT_UNDERLINE_OFFSET = -105; 
        public const int DEFAULT_OVERLINE_THICKNESS = 73; 
        public const int DEFAULT_OVERLINE_OFFSET = 73; 
        public const int DEFAULT_STRIKEOUT_THICKNESS = 49; 
        public const int DEFAULT_STRIKEOUT_OFFSET = 258; 
        public const int DEFAULT_SUPERSCRIPT_OFFSET = 477; 
        public const int DEFAULT_SUBSCRIPT_OFFSET = 138;

        /// <summary>
        /// Underline thickness 73 and strikeout thickness 49 are the same for every standard font.
        /// </summary>
        public override int getUnderlineThickness()
        {
            return DEFAULT_UNDERLINE_THICKNESS;
        }
        /// <summary>
        /// No glyph counts as a mark, so the mark class is -1 and both anchor lookups report
        /// MARK_NOT_FOUND.
        /// </summary>
        public override bool isMark(int glyphindex)
        {
            return false;
        }
        public override int getClassOfMark(int glyph_index)
        {
            return -1;
        }
        public override int getYAnchorOfMark(int glyph_index)
        {
            return FontConstants.MARK_NOT_FOUND;
        }
        public override int getYAnchorOfBase(int glyph_index, int classs)
        {
            return FontConstants.MARK_NOT_FOUND;
        }
        public override int getUnderlineOffset()
        {
            return DEFAULT_UNDERLINE_OFFSET;
        }
        public override int getOverlineOffset()
        {
            return DEFAULT_OVERLINE_THICKNESS;
        }
        public override int getStrikeoutThickness()
        {
            return DEFAULT_STRIKEOUT_THICKNESS;
        }
        public override int getStrikeoutOffset()
        {
            return DEFAULT_STRIKEOUT_OFFSET;
        }
        public override int getSuperscriptOffset()
        {
            return DEFAULT_SUPERSCRIPT_OFFSET;
        }
        public override int getSubscriptOffset()
        {
            return DEFAULT_SUBSCRIPT_OFFSET;
        }
    }
}
