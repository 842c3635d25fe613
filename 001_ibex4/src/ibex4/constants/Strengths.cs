namespace ibex4.constants
{
    /// <summary>
    /// Constants used for determining the "strength" of a "break opportunity", not
    ///  the actual break.
    /// </summary>
    internal class Strengths
    {
        /// <summary>
        /// Force a break.
        /// </summary>
        public const int ALWAYS = 999999;

        /// <summary>
        /// Same value as ALWAYS, so a widow or orphan link is as strong as a forced break.
        /// </summary>
        public const int WIDOW_ORPHAN_LINK = 999999;

        public const int AUTO = 0;
    }
}
