using ibex4.exceptions;
using System;
namespace ibex4.fonts.truetype.tables {
    class HeadTable : ICloneable {

        public const int LOCA_FORMAT_LONG = 1;
        public const int LOCA_FORMAT_SHORT = 0;

        private int unitsPerEm_;

        public int getUnitsPerEM() {
            return unitsPerEm_;
        }
        public void setUnitsPerEM(int n) {
            unitsPerEm_ = n;
        }
        /// <summary>
        /// Scales font units to 1000 per em with truncating integer division. For example, 1638 at
        /// 2048 units per em gives 799. Zero units per em yields 0 instead of dividing by zero.
        /// </summary>
        public int convertTTFToPDF(int n) {
            if (unitsPerEm_ != 0)
                return (n * 1000) / unitsPerEm_;
            else
                return 0;
        }

        public short xMin;
        public short xMax;
        public short yMin;
        public short yMax;
        public int macStyle;
        public int smallestReadablePX;
        public int formatOfLocaTable;

        public Object Clone() {
            try {
                return MemberwiseClone();
            } catch (Exception e) {
                throw new IbexException(e);
            }

        }

        /*
    * @return true if the MacStyle bit for this font indicates that it is bold.
    */
        public bool getWindowsIsBold() {
            if ((macStyle & 0x01) == 1)
                return true;
            return false;
        }

        /*
         * @return true if the MacStyle bit for this font indicates that it is italic.
         */
        public bool getWindowsIsItalic() {
            // Bit 1 (0x02) holds italic; bit 0 holds bold.
            if ((macStyle & 0x02) == 2)
                return true;
            return false;
        }
    }
}
