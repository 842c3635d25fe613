/*
 * Adds setters and glyph queries to the read-only logical font contract: it can set the unique
 * name, the Windows name and the written flag, and it controls subsetting. It can also test
 * whether a glyph is a mark and read the anchor values of mark and base glyphs.
 */
using ibex4.destinations.pdf;
using ibex4.logging;
using ibex4.renderer;
using System;

namespace ibex4.interfaces
{
    internal interface ILogicalFont : ILogicalFontRO
    {
        void setUniqueName(String s);
        void setWritten(bool b);
        void setWindowsName(String name);
        void canSubset(bool value);
        bool getShouldSubset();
        bool isMark(int glyphIndex);
        int getClassOfMark(int code_point);
        int getYAnchorOfMark(int glyph_index);
        int getYAnchorOfBase(int glyph_index, int classs);
    }
}
