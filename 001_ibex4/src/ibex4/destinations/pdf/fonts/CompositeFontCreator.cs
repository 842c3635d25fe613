/*
 * Builds a composite PDF font from a logical composite font backed by an in-memory TrueType file.
 * create names both the composite font and its CIDFontType2 descendant with the logical unique
 * name. It copies the base font, Unicode-to-glyph map and glyph metrics from the logical
 * descendant. It then fills the descendant's font descriptor from the TrueType hhea, PCLT, head
 * and post tables.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.fonts.truetype.tables;
using ibex4.renderer;
using System;
namespace ibex4.destinations.pdf.fonts
{

    class CompositeFontCreator : FontCreator
    {

        public PDFFont create(RenderingContext rc, LogicalCompositeFont logical)
        {
            CompositeFont pdffont = new CompositeFont(rc, logical);
            pdffont.addEntry(Names.NAME, new Name(logical.getUniqueName()));
            TTFileInMemory file = logical.getSource();
            pdffont.setTTFFile(file);
            string fontName = file.GetNameTable().fontName;
            // A null font name from the name table is replaced by the current clock millisecond as
            // a decimal string, so the descriptor always receives a FontName.
            if (fontName == null)
                fontName = Convert.ToString(DateTime.Now.Millisecond);
            Name fontNameName = new Name(fontName);

            LogicalCIDFontType2 logicalCIDFontType2 = logical.getDescendant();
            CIDFontType2 descendant = pdffont.getDescendant();


            descendant.addEntry(Names.NAME, new Name(logical.getUniqueName()));
            descendant.setBaseFont(rc, logicalCIDFontType2.getBaseFont());
            descendant.setUnicodeToGlyphIndex(logicalCIDFontType2.getUnicodeToGlyphIndex());
            descendant.setGlyphMetrics(logicalCIDFontType2.getGlyphMetrics());


            FontDescriptor fd = descendant.getDescriptor();
            HorizontalHeaderTable hhea = file.getHorizontalHeaderTable();


            fd.setAscent(file.convertToPDFUnits(hhea.ascender));
            fd.setDescent(file.convertToPDFUnits(hhea.descender));

            fd.setFontName(fontNameName);

            PCLTTable pclt_table = file.getPCLT();
            // Cap height comes from the PCLT table when the font has one; otherwise the fixed
            // value 715 is used without unit conversion.
            if (pclt_table != null)
                fd.setCapHeight(file.convertToPDFUnits(pclt_table.capHeight));
            else
                fd.setCapHeight(715);

            HeadTable head = file.getHeadTable();

            // Bounding box order is xMin, yMin, xMax, yMax from the head table, each converted to
            // PDF units.
            int[] tmp = new int[4];
            tmp[0] = file.convertToPDFUnits(head.xMin);
            tmp[1] = file.convertToPDFUnits(head.yMin);
            tmp[2] = file.convertToPDFUnits(head.xMax);
            tmp[3] = file.convertToPDFUnits(head.yMax);

            fd.setBBox(tmp);

            PostTable post = file.getPostTable();
            fd.setItalicAngle((float)(post.italicAngle));

            // Flags start as either the symbolic bit or the Adobe-Roman bit, never both, and then
            // gain fixed-width, italic and serif bits by OR. For example, a fixed-pitch
            // Adobe-Roman font with italicAngle -12 gives 32 | 1 | 64 = 97.
            int flags = 0;
            if (!file.getIsAdobeRoman())
                flags = ibex4.fonts.FontDescriptorFlags.FLAGS_SYMBOLIC;
            else
                flags = ibex4.fonts.FontDescriptorFlags.FLAGS_ABOBEROMAN;
            if (post.isFixedPitch())
                flags = flags | ibex4.fonts.FontDescriptorFlags.FLAGS_FIXEDWIDTH;
            if ((post.italicAngle != 0.0))
                flags = flags | ibex4.fonts.FontDescriptorFlags.FLAGS_ITALIC;
            if ((pclt_table != null) &&
                 (pclt_table.hasSerifs()))
            {
                flags = flags | ibex4.fonts.FontDescriptorFlags.FLAGS_SERIF;
            }

            fd.setFlags(flags);
            fd.setStemV(0);

            return pdffont;
        }
    }
}
