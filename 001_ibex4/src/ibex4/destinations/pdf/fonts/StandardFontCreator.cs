/*
 * Builds the PDF dictionary for a standard Type1 font with Type, Subtype, BaseFont and Name
 * entries, and adds WinAnsiEncoding unless the base font is the Zapf or Symbol font.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.fonts.generated;
using ibex4.fonts.truetype.tables;
using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;
using System;

namespace ibex4.destinations.pdf.fonts
{
    class StandardFontCreator : FontCreator
    {


        public PDFFont create(LogicalStandardFont font)
        {
            PDFFont pdffont = new StandardFont(font);
            pdffont.addEntry(Names.TYPE, Names.FONT);
            pdffont.addEntry(Names.SUBTYPE, Names.TYPE1);
            pdffont.addEntry(Names.NAME_BASEFONT, new Name(font.getBaseFont()));
            pdffont.addEntry(Names.NAME, new Name(font.getUniqueName()));
            string basefont = pdffont.getBaseFont();
            if ((basefont != null))
            {
                // The match is made on the lowercased name, so the Type1FontNames ZAPF and SYMBOL
                // values only match if they are lowercase too.
                basefont = basefont.ToLower();
                if (((!(Type1FontNames.ZAPF.Equals(basefont) || (Type1FontNames.SYMBOL.Equals(basefont))))))
                {
                    pdffont.addEntry(Names.ENCODING, Names.WINANSIENCODING);
                }
            }
            return pdffont;

        }
    }
}
