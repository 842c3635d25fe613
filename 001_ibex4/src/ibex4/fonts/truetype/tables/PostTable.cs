 /*
  * TrueType post table values. Any nonzero fixedPitch counts as fixed pitch, and the creators
  * treat a nonzero italicAngle as italic.
  */
 namespace ibex4.fonts.truetype.tables {
    class PostTable {
        public double italicAngle;
        public long fixedPitch;
        public short underlinePosition;
        public short underlineThickness;

        public bool isFixedPitch() {
            if (fixedPitch != 0L)
                return true;
            else
                return false;
        }
    }
}
