namespace ibex4.constants
{
    /// <summary>
    /// Enumeration of possible values for the white-space collapse setting.
    /// </summary>
    internal class WhiteSpaceCollapse
    {
        /// <summary>
        /// Do not collapse whitespace.
        /// </summary>
        public const string FALSE = "false";
    }
}
