namespace ibex4.utils.helpers
{
    /// <summary>
    /// Used to set maximums
    /// </summary>
    internal class LongHelper
    {
        /// <summary>
        /// Equals int.MaxValue, not long.MaxValue, though typed as long.
        /// </summary>
        public const long MaxValue = 2147483647;
    }
}
