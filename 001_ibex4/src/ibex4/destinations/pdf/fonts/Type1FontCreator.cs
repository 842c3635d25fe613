/*
 * Builds a PDF Type1 font from a logical Type1 font and its in-memory PFB/PFM source. It adds the
 * Type, Subtype, BaseFont, WinAnsi encoding and Name entries, then fills the descriptor from the
 * PFM metrics.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.renderer;
using System;
namespace ibex4.destinations.pdf.fonts
{
    class Type1FontCreator : FontCreator
    {

        public PDFFont create(LogicalType1Font logical)
        {
            Type1FileInMemory ft1f = logical.getSourceFont();
            Type1Font pdffont = new Type1Font(logical, ft1f);
            pdffont.addEntry(Names.TYPE, Names.FONT);
            pdffont.addEntry(Names.SUBTYPE, Names.TYPE1);
            pdffont.addEntry(Names.NAME_BASEFONT, new Name(logical.getBaseFont()));

            string basefont = pdffont.getBaseFont();
            if ((basefont != null))
            {
                basefont = basefont.ToLower();
                pdffont.addEntry(Names.ENCODING, Names.WINANSIENCODING);

            }

            pdffont.addEntry(Names.NAME, new Name(logical.getUniqueName()));

            pdffont.setSourceFont(ft1f);

            string fontName = ft1f.getFontName();
            if (fontName == null)
                fontName = Convert.ToString(DateTime.Now.Millisecond);
            Name fontNameName = new Name(fontName);

            FontDescriptor fd = pdffont.getDescriptor();

            fd.setAscent(ft1f.getAscender());
            // getDescender already negates the PFM value, so this second negation passes the PFM
            // descender through unchanged.
            fd.setDescent(-ft1f.getDescender());
            fd.setFontName(fontNameName);
            fd.setCapHeight(ft1f.getCapHeight());


            // Only the horizontal extent comes from the font (its min and max widths); the
            // vertical extent is fixed at -1000 to 1000.
            int[] tmp = new int[4];
            tmp[0] = ft1f.getMinWidth();
            tmp[1] = -1000;
            tmp[2] = ft1f.getMaxWidth();
            tmp[3] = 1000;

            fd.setBBox(tmp);

            fd.setItalicAngle((float)(ft1f.getItalicAngle()));

            // No serif or fixed-width bit is set here: the flags hold symbolic or Adobe-Roman,
            // plus italic when the angle is nonzero.
            int flags = 0;
            if (!ft1f.getIsAdobeRoman())
                flags = ibex4.fonts.FontDescriptorFlags.FLAGS_SYMBOLIC;
            else
                flags = ibex4.fonts.FontDescriptorFlags.FLAGS_ABOBEROMAN;
            if ((ft1f.getItalicAngle() != 0.0))
                flags = flags | ibex4.fonts.FontDescriptorFlags.FLAGS_ITALIC;

            fd.setFlags(flags);
            fd.setStemV(0);

            return pdffont;
        }
    }
}
