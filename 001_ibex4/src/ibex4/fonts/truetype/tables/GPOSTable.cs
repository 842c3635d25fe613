/*
 * Keeps a few GPOS header values and the parsed lookups, and answers mark-attachment queries: a
 * mark's class, a mark's anchor Y coordinate, and a base glyph's anchor Y coordinate for a given
 * class. Each query scans lookups in list order, and the first lookup whose coverage table
 * contains the glyph decides the answer.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;

namespace ibex4.fonts.truetype.tables;

class GPOSTable
{
    public short MajorVersion;
    public short MinorVersion;
    public int ScriptList;
    public int FeatureList;
    public int LookupList;
    public long FeatureVariations;

    public ExtendedMap<int, int> mark_ids = new ExtendedMap<int, int>();

    internal ExtendedList<object> lookups = new ExtendedList<object>();

    public int getClassOfMark(int code_point)
    {
        // Elements are cast to Lookup as they are enumerated. Once coverage matches, an index
        // outside the class array returns -1 without trying later lookups.
        foreach (Lookup item in lookups)
        {
            int num = item.MarkGlyphsCoverageTable.indexOf(code_point);
            if (num != -1)
            {
                if (num >= 0 && num < item.MarkGlyphsArray.Classs.Length)
                {
                    return item.MarkGlyphsArray.Classs[num];
                }
                return -1;
            }
        }
        return -1;
    }

    public int getYAnchorOfMark(int code_point)
    {
        foreach (Lookup item in lookups)
        {
            int num = item.MarkGlyphsCoverageTable.indexOf(code_point);
            if (num != -1)
            {
                if (num >= 0 && num < item.MarkGlyphsArray.AnchorTables.Length)
                {
                    return item.MarkGlyphsArray.AnchorTables[num].YCoordinate;
                }
                return -1;
            }
        }
        return -1;
    }

    public int getYAnchorOfBase(int glyph_index, int classs)
    {
        foreach (Lookup item in lookups)
        {
            // classs is the mark class, such as one returned by getClassOfMark; it selects which
            // anchor of the matched base record is used, and any miss yields
            // FontConstants.MARK_NOT_FOUND rather than -1.
            int num = item.BaseGlyphsCoverageTable.indexOf(glyph_index);
            if (num != -1)
            {
                if (num >= 0 && num < item.BaseGlyphsArray.BaseRecords.Length)
                {
                    if (classs >= 0 && classs < item.BaseGlyphsArray.BaseRecords[num].AnchorTables.Length)
                    {
                        return item.BaseGlyphsArray.BaseRecords[num].AnchorTables[classs].YCoordinate;
                    }
                    return FontConstants.MARK_NOT_FOUND;
                }
                return FontConstants.MARK_NOT_FOUND;
            }
        }
        return FontConstants.MARK_NOT_FOUND;
    }
}
