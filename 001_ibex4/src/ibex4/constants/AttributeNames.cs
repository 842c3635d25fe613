/*
 * Holds attribute names as plain lower-case hyphenated strings. They cover the user and owner
 * passwords, the permissions to deny, color space, page mode, document info fields, creator,
 * keywords, action and toolbar hiding.
 */
namespace ibex4.constants
{
    internal class AttributeNames
    {
        public const string BITS = "bits";

        public const string USER_PASSWORD = "user-password";

        public const string OWNER_PASSWORD = "owner-password";

        /// <summary>
        /// Each DENY_* name stands for one permission to withhold. These values carry no prefix,
        /// unlike the "ibex:" names in IbexAttributeNames.
        /// </summary>
        public const string DENY_PRINT = "deny-print";

        public const string DENY_PRINT_HIGH_RESOLUTION = "deny-print-high-resolution";

        public const string DENY_MODIFY = "deny-modify";

        public const string DENY_MODIFY_ANNOTATIONS = "deny-modify-annotations";

        public const string DENY_EXTRACT = "deny-extract";

        public const string DENY_EXTRACT_FOR_ACCESSIBILITY = "deny-extract-for-accessibility";

        public const string DENY_ASSEMBLY = "deny-assembly";

        public const string DENY_FILL_FORM_FIELDS = "deny-fill-form-fields";

        public const string COLOR_SPACE = "color-space";

        public const string PAGE_MODE = "page-mode";

        public const string INFOSUBJECT = "subject";

        public const string INFOAUTHOR = "author";

        /// <summary>
        /// INFOTITLE has the same string as ElementNames.TITLE, so the value alone does not say
        /// whether an attribute or an element is meant.
        /// </summary>
        public const string INFOTITLE = "title";

        public const string CREATOR = "creator";

        public const string KEYWORDS = "keywords";

        public const string ACTION = "action";

        public const string HIDE_TOOLBAR = "hide-toolbar";
    }
}
