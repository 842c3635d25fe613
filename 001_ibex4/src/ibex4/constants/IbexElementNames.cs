/*
 * Holds element names as plain lower-case strings with no prefix. They cover version, security,
 * viewer preferences, mask, base URL, PDF/X and PDF/A, script, properties, custom entries,
 * attachments and custom counters.
 */
namespace ibex4.constants
{
    internal class IbexElementNames
    {
        public const string VERSION = "version";

        public const string SECURITY = "security";

        public const string VIEWER_PREFERENCES = "viewer-preferences";

        public const string MASK = "mask";

        public const string DOCUMENT_BASE_URL = "document-base-url";

        public const string PDFX = "pdfx";

        public const string PDFA = "pdfa";

        public const string SCRIPT = "script";

        public const string PROPERTIES = "properties";

        public const string CUSTOM = "custom";

        public const string ATTACHMENT = "attachment";

        /// <summary>
        /// ATTACHMENTS differs from ATTACHMENT only by its trailing s, so the two are easy to swap
        /// by mistake.
        /// </summary>
        public const string ATTACHMENTS = "attachments";

        public const string CUSTOM_COUNTER = "custom-counter";

        public const string CUSTOM_COUNTER_MAX = "custom-counter-max";
    }
}
