/*
 * Stores regex results as a jagged array indexed by match and then by group, starting with no
 * matches. value returns null for any index outside the array. getMatchZeroGroupOne turns that
 * null into a caller-supplied default.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.regularex
{
    using System;
    using ibex4.collections;
    using ibex4.constants;
    using ibex4.interfaces;

    internal class RegexResult
    {
        public String[][] matches;

        public RegexResult()
        {
            this.matches = new String[0][];
        }

        public String getMatchZeroGroupOne(String default_value)
        {
            var tmp = value(0, 1);
            if (null == tmp)
                tmp = default_value;
            return tmp;
        }

        public int matchCount()
        {
            // For a jagged array, GetLength(0) is the number of match rows.
            return matches.GetLength(0);
        }

        /// <summary>
        /// For any valid match index, this reports the length of the first match's row.
        /// </summary>
        public int groupCount(int match)
        {
            if (matches.GetLength(0) > match)
            {
                return matches[0].Length;
            }

            return 0;
        }

        public bool nomatch()
        {
            return matches.GetLength(0) == 0;
        }


        public String value(int match, int group)
        {
            if (matches.GetLength(0) > match)
            {
                if (matches[match].Length > group)
                {
                    return matches[match][group];
                }
            }

            return null;
        }
    }
}
