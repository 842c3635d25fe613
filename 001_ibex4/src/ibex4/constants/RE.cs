/*
 * Regular expression patterns that test whether a string begins with an http, https or file
 * scheme. In the combined patterns, each alternative carries its own ^ anchor.
 */
namespace ibex4.constants
{
    internal class RE
    {
        public static string qualifiedURL_HTTP_OR_FILE = "^http://|^file://";

        public static string qualifiedURL_HTTP_OR_HTTPS_OR_FILE = "^http://|^https://|^file://";

        public static string qualifiedURL_HTTP = "^http://";

        public static string qualifiedURL_HTTPS = "^https://";

        public static string qualifiedURL_FILE = "^file://";
    }
}
