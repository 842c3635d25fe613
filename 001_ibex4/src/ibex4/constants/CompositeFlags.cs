namespace ibex4.constants
{
    /// <summary>
    /// These are TrueType composite glyph flags. Each value is a distinct power of two, so test
    /// them with bitwise AND, and several may be set at once.
    /// </summary>
    internal class CompositeFlags
    {
        public static readonly int ARG_1_AND_2_ARE_WORDS = 1; // if set to 1, the arguments are words; otherwise, they are bytes

        public static readonly int ARGS_ARE_XY_VALUES = 2; // if set to 1, the arguments are xy values; otherwise, they are points

        public static readonly int ROUND_XY_TO_GRID = 4; // for the xy values if the preceding is 1

        public static readonly int WE_HAVE_A_SCALE = 8; // if set to 1, there is a simple scale for the component; otherwise, scale = 1.0

        public static readonly int RESERVED = 16; // this bit is reserved and should be set to 0

        /// <summary>
        /// While this bit is set on a component, another component record follows.
        /// </summary>
        public static readonly int MORE_COMPONENTS = 32; // indicates at least one more glyph after this one

        public static readonly int WE_HAVE_AN_X_AND_Y_SCALE = 64; // the x direction will use a different scale from the y direction

        public static readonly int WE_HAVE_A_TWO_BY_TWO = 128; // there is a 2 by 2 transformation that will be used to scale the component
    }
}
