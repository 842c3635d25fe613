/*
 * Holds a baseline name, which defaults to alphabetic, along with a table of baseline offsets and
 * a font size in points; a new instance can copy another one.
 */
namespace ibex4.stackers
{
    class scaled_baseline_table_t
    {
        // https://www.svgbackgrounds.com/how-to-center-text-in-svg-vertically-and-horizontally/
        public string baseline_identifier = "alphabetic";
        public baseline_table_t baseline_table = new baseline_table_t();
        public float font_size_pts = 0;

        public scaled_baseline_table_t()
        {

        }

        public scaled_baseline_table_t(scaled_baseline_table_t other)
        {
            baseline_identifier = other.baseline_identifier;
            // Builds a fresh table rather than sharing the reference, so later edits on either
            // object stay separate.
            baseline_table = new baseline_table_t(other.baseline_table);
            font_size_pts = other.font_size_pts;
        }
    }
}
