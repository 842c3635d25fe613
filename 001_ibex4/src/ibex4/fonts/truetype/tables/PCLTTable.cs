 /*
  * PCLT table values; the creators read capHeight and the serif test.
  */
 namespace ibex4.fonts.truetype.tables {
class PCLTTable {
        public int xHeight;
        public int capHeight;
        public byte serifStyle;
        public bool hasSerifs() {
            // Tests bit 7 of serifStyle: 0x80 or 0xC0 give true, and 0x40 gives false.
            int n = serifStyle >> 6;
            if ((n & 0x02) != 0) {
                return true;
            }
            return false;
        }
    }
}
