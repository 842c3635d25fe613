namespace ibex4.constants
{
    /// <summary>
    /// Enumeration of possible values for the white-space treatment.
    /// </summary>
    internal class WhiteSpaceTreatment
    {
        /// <summary>
        /// Preserve spaces.
        /// </summary>
        public const string PRESERVE = "preserve";

        /// <summary>
        /// Ignore all spaces.
        /// </summary>
        public const string IGNORE = "ignore";

        /// <summary>
        /// Ignore spaces before a line feed character.
        /// </summary>
        public const string IGNORE_IF_BEFORE_LINEFEED = "ignore-if-before-linefeed";

        /// <summary>
        /// Ignore spaces after a line feed character.
        /// </summary>
        public const string IGNORE_IF_AFTER_LINEFEED = "ignore-if-after-linefeed";

        /// <summary>
        /// Ignore spaces on either side of a line feed character.
        /// </summary>
        public const string IGNORE_IF_SURROUNDING_LINEFEED = "ignore-if-surrounding-linefeed";
    }
}
