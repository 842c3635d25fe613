/*
 * Holds two writing mode codes, both top-to-bottom: left-to-right and right-to-left.
 */
namespace ibex4.constants
{
    internal sealed class WritingModes
    {
        public const string LR_TB = "lr-tb";

        public const string RL_TB = "rl-tb";
    }
}
