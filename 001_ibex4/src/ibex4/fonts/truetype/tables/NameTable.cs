/*
 * Font naming strings, each starting empty rather than null, plus a list for additional font
 * names.
 */
using System;
using System.Collections.Generic;
 namespace ibex4.fonts.truetype.tables {
    class NameTable {
        public String fontName = "";
        public String style = "";
        public String fullName = "";

        public List<string> additionalFontNames = new List<string>();
    }
}
