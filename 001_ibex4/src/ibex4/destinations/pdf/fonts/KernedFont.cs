using ibex4.constants;
using ibex4.utils;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.fonts;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.destinations;
using ibex4.renderer;

using ibex4.fonts;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf.fonts
{
    /**
 * 9.7.5 p 324
 * 
 * The glyphs in the font shall be given codes as follows:
 * 
 * The undefined glyph (that is, reserved glyph 0) shall be assigned the code <0000>.
 * 
 * Each of the other glyphs in the font associated with a name shall be assigned a code in the range <0001> through <FFFF>.
 * It shall be an error to assign the same code to more than one glyph, or to assign a glyph a code outside this range.
 * 
 * Glyphs shall be assigned codes in the order they appear in the font, starting from the beginning and continuing to the end. 
 * The CFF definition mandates that glyphs shall be ordered with notdef first.
 * 
 * The font shall be enclosed in a base font whose encoding assigns character code (shall be the same as the glyph codes, 
 * in this case) which shall reference character names.
 */
    internal abstract class KernedFont
    : PDFFont
    {
        /// <summary>
        /// Adds no state or behaviour of its own; the logical font is passed unchanged to the
        /// PDFFont constructor.
        /// </summary>
        public KernedFont(
                          LogicalFont logical
                         )
            : base(logical)
        {
        }
    }
}
