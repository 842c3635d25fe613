/*
 * Close-path part with a shared instance. It has no extent, so the bounding box is left as it is.
 */
namespace ibex4.svg.paths
{
    internal class GPClosePath : GPPart
    {
        public GPClosePath() { }

        public static GPClosePath INSTANCE = new GPClosePath();

        public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first) { }
    }
}
