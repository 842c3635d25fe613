namespace ibex4.constants
{
    /// <summary>
    /// Enumeration of possible values for the linefeed treatment.
    /// </summary>
    internal class LinefeedTreatment
    {
        /// <summary>
        /// Treat linefeed as a new-line.
        /// </summary>
        public const string PRESERVE = "preserve";

        /// <summary>
        /// Discard linefeeds.
        /// </summary>
        public const string IGNORE = "ignore";

        /// <summary>
        /// Treat linefeed as a space in the rendered output.
        /// </summary>
        public const string TREAT_AS_SPACE = "treat-as-space";

        /// <summary>
        /// Treat linefeed as a zero-width space in the rendered output.
        /// </summary>
        public const string TREAT_AS_ZERO_WIDTH_SPACE = "treat-as-zero-width-space";
    }
}
