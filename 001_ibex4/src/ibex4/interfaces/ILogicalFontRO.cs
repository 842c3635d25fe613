using ibex4.destinations.pdf;
using ibex4.logging;
using System;

namespace ibex4.interfaces
{
    internal interface ILogicalFontRO
    {
        string getSourceFileName();
        bool getWritten();
        int getAscender();
        int getDescender();
        bool isBuiltIn();
        int getWidthOf(int ch, int glyphIndex,float size);
        bool getSupportsCodePoint(int code_point); // That is, it has a glyph for this unicode character.
        string getUniqueName();

        /**
         * Returns a kern count between two characters.
         * @param c1
         * @param c2
         */
        int getKerningX(int c1, int c2);

        string getBaseFont();
        bool getIsUnicode(); // This is so that we seperate the unicode from the encoded fonts
        bool getIsSymbol();
        String getWindowsName();
        bool getWindowsIsBold();
        bool getWindowsIsItalic();
        int getUnderlineThickness();
        int getUnderlineOffset();
        int getOverlineOffset();
        int getStrikeoutThickness();
        int getStrikeoutOffset();
        int getSuperscriptOffset();
        int getSubscriptOffset();
    }
}
