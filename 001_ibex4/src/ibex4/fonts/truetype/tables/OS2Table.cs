/*
 * Plain holder for OS/2 table values: embedding permission, weight class, selection flags,
 * strikeout metrics and sub/superscript offsets.
 */
using ibex4.interfaces;
using System.Security.Cryptography;

namespace ibex4.fonts.truetype.tables;

class OS2Table
{
    public bool embeddable;
    public int usWeightClass;
    public int selection;
    public int yStrikeoutSize;
    public int yStrikeoutPosition;
    public int ySuperscriptYOffset;
    public int ySubscriptYOffset;
}
