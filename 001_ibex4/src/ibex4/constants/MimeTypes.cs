namespace ibex4.constants
{
    internal abstract class MimeTypes
    {
        /// <summary>
        /// MIME type for SVG documents.
        /// </summary>
        public const string SVG_OLD = "image/svg-xml";

        /// <summary>
        /// The registered SVG type. SVG_OLD is an older spelling with a hyphen in place of the
        /// plus.
        /// </summary>
        public const string SVG_NEW = "image/svg+xml";
    }
}
