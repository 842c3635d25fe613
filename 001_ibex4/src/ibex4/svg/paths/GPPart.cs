/*
 * Base of path parts, each of which sets the running box when first is true and otherwise merges
 * into it.
 */
namespace ibex4.svg.paths
{
    internal abstract class GPPart
    {
        public abstract void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first);
    }
}
