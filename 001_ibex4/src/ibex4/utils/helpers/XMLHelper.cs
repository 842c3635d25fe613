using System;

namespace ibex4.utils.helpers
{
    /// <summary>
    /// This helper has the job of simplifying how we interface to and from
    /// W3C objects.
    /// </summary>
    abstract class XMLHelper
    {
        /// <summary>
        /// Takes a fully qualified tag name, and returns its prefix
        /// ie: prefix:localname -> prefix, or null if there is none.
        /// </summary>
        public static String getPrefix(String localname)
        {
            // Null in gives null out. A name without a colon also gives null.
            if (localname == null)
            {
                return null;
            }

            // Splits at the first colon: "a:b:c" gives prefix "a", and ":x" gives an empty prefix.
            int colon_pos = localname.IndexOf(":");
            if (colon_pos < 0)
            {
                return null;
            }

            String prefix = localname.Substring(0, colon_pos);
            return prefix;
        }                

        /// <summary>
        /// Takes a fully qualified tag name, and removes the prefix
        /// ie: prefix:localname -> localname.
        /// </summary>
        public static String removePrefix(String localname)
        {
            if (localname == null)
            {
                return null;
            }

            // Also splits at the first colon, so "a:b:c" becomes "b:c". A name without a colon is
            // returned unchanged.
            int colon_pos = localname.IndexOf(":");
            if (colon_pos < 0)
            {
                return localname;
            }

            String unprefixed = localname.Substring(colon_pos + 1);
            return unprefixed;
        }



    }
}
