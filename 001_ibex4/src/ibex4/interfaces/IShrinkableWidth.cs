/*
 * Asks an object to reduce its width to the given mps value, with a flag to force the reduction.
 */
namespace ibex4.interfaces
{
    internal interface IShrinkableWidth
    {
        void reduceWidthTo(int mps, bool force);
    }
}
