/*
 * Holds whether something is visible and whether that value was set explicitly.
 */
namespace ibex4.utils
{
    internal class Visibility
    {
        public bool visible;
        public bool setExplicitly;
    }
}
