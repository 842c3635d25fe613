/*
 * Wraps a standard Type1 logical font as a PDF font, capturing the logical font's base font name
 * once at construction and returning it from getBaseFont.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.exceptions;
using ibex4.fonts.generated;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.fonts
{
    class StandardFont : Type1FontBase
    {
        private string _baseFont;

        public StandardFont(LogicalStandardFont logical)
            : base(logical)
        {
            _baseFont = logical.getBaseFont();

        }

        public override string getBaseFont()
        {
            return _baseFont;
        }
    }
}
