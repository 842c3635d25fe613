/*
 * Integer platform identifiers used in TrueType tables: 0 Unicode, 1 Macintosh, 2 ISO and 3
 * Windows.
 */
using ibex4.logging;
using ibex4.fonts.truetype.tables;
using ibex4.renderer;
using LogicalFont = ibex4.fonts.LogicalFont;
using LogicalFontBase = ibex4.fonts.LogicalFontBase;

using ibex4.collections;
using ibex4.utils;

namespace ibex4.fonts.truetype.tables
{
    internal abstract class Platforms
    {
        public const int APPLE_UNICODE = 0;
        public const int MAC = 1;
        public const int ISO = 2;
        public const int WINDOWS = 3; 
    }
}
