/*
 * Builds the PDF font object for a logical font according to its runtime type. Standard, composite
 * and Type 1 fonts each have their own creator, and any other type gives null. Composite fonts
 * always go to CompositeFontCreator with the rendering context.
 */
using ibex4.destinations.pdf.fonts;
using ibex4.fonts.generated;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.fonts
{
                class FontObjectFactory
        {
        public static PDFFont create(RenderingContext rc, ILogicalFontRO font)
        {
            if (font is LogicalStandardFont)
            {
                return new StandardFontCreator().create((LogicalStandardFont)font);
            }
            else if (font is LogicalCompositeFont)
            {
                if (rc.Settings.EmbedTrueTypeFonts)
                {
                    return new CompositeFontCreator().create(rc, (LogicalCompositeFont)font);
                }
                else
                {
                    return new CompositeFontCreator().create(rc, (LogicalCompositeFont)font);
                }
            }
            else if (font is LogicalType1Font)
            {
                return new Type1FontCreator().create((LogicalType1Font)font);
            }
            else return null;
        }
    }
}
