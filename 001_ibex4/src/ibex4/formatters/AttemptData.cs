/*
 * Plain holder of two public integers, av_min and av_max, with no logic.
 */
namespace ibex4.formatters
{
    // ==================================================================
    internal class AttemptData
    {
        public int av_min;
        public int av_max;
    }
}
