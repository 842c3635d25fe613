namespace ibex4.constants
{
    /// <summary>
    /// Constants that pertain to text, such as enumerations.
    /// </summary>
    internal class TextConstants
    {
        /// <summary>
        /// Do not change white space.
        /// </summary>
        public const string PRESERVE = "preserve";

        /// <summary>
        /// Ignore space or tab immediately preceding linefeed character.
        /// </summary>
        public const string IGNORE_IF_BEFORE_LINEFEED = "ignore-if-before-linefeed";

        /// <summary>
        /// Ignore space or tab immediately following linefeed character.
        /// </summary>
        public const string IGNORE_IF_AFTER_LINEFEED = "ignore-if-after-linefeed";

        /// <summary>
        /// Ignore space or tab on either side of a linefeed character.
        /// </summary>
        public const string IGNORE_IF_SURROUNDING_LINEFEED = "ignore-if-surrounding-linefeed";

        /// <summary>
        /// No automatic wrapping of lines.
        /// </summary>
        public const string NO_WRAP = "no-wrap";

        /// <summary>
        /// Automatically wrap lines.
        /// </summary>
        public const string WRAP = "wrap";

        /// <summary>
        /// auto and hidden belong to no single property here. Several other strings in this class
        /// equal those in WhiteSpaceTreatment and LinefeedTreatment, so a value matches either
        /// class the same way.
        /// </summary>
        public const string AUTO = "auto";

        public const string HIDDEN = "hidden";

        /// <summary>
        /// Treat the character as a space.
        /// </summary>
        public const string TREAT_AS_SPACE = "treat-as-space";
    }
}
