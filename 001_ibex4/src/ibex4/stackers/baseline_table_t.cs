namespace ibex4.stackers
{
    /// <summary>
    /// Seven integer offsets, one per baseline name; each starts at zero, including after the
    /// parameterless constructor.
    /// </summary>
    class baseline_table_t
    {
        // https://www.svgbackgrounds.com/how-to-center-text-in-svg-vertically-and-horizontally/
        public int text_before_edge = 0;
        public int alphabetic = 0;
        public int middle = 0;
        public int central = 0;
        public int text_after_edge = 0;
        public int before_edge = 0;
        public int after_edge = 0;

        public baseline_table_t()
        {

        }

        /// <summary>
        /// Copies all seven fields one by one; since they are ints, later changes to the copy never
        /// reach the source, or the reverse.
        /// </summary>
        public baseline_table_t(baseline_table_t other)
        {
            after_edge = other.after_edge;
            alphabetic = other.alphabetic;
            before_edge = other.before_edge;
            central = other.central;
            middle = other.middle;
            text_after_edge = other.text_after_edge;
            text_before_edge = other.text_before_edge;
        }
    }
}
