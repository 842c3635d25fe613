/*
 * Abstract PDF font base for Type1 fonts; subclasses must supply getBaseFont, and construction
 * passes the logical font on to PDFFont.
 */
using ibex4.destinations.pdf.writers;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.fonts
{
    abstract class Type1FontBase : PDFFont, IWriteableAsPDF
    {
        public abstract override string getBaseFont();

        public Type1FontBase(LogicalFont logical)
            : base(logical)
        {
        }
    }
}
