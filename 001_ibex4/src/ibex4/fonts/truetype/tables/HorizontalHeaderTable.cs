 /*
  * Plain fields of a TrueType hhea table; the creators convert ascender and descender to PDF units
  * for the descriptor.
  */
 namespace ibex4.fonts.truetype.tables {
    class HorizontalHeaderTable {
        public short ascender;
        public short descender;
        public int numberOfHMetrics;
        public int lineGap;
        public int advanceWidthMax;
        public int minLeftSideBearing;
        public int minRightSideBearing;
        public int xMaxExtent;
    }
}
