/*
 * Spells a non-negative int as English words by splitting it into millions, thousands and a group
 * below 1000, then spelling each nonzero group with the recursive expand helper. Negative input
 * gives an empty string, and 0 gives the empty teens[0] entry.
 */
using System.Text;

namespace ibex4.utils
{
    internal class EnglishNumerals
    {
        public static string convert(int n)
        {
            if (n < 0)
            {
                return "";
            }

            if (n < 20)
            {
                return teens[n];
            }

            if (n < 0)
            {
                n *= -1;
            }

            int a = 0;
            int b = 0;
            int c = 0;

            // The groups are split off by arithmetic: for 1234567, c_remainder is 234567, so a =
            // 1, b = 234 and c = 567, giving one million two hundred thirty four thousand five
            // hundred sixty seven.
            int c_remainder = n % 1000000;

            if (c_remainder != n)
            {
                a = (n - c_remainder) / 1000000;

            }

            int b_remainder = c_remainder % 1000;

            if (b_remainder != c_remainder)
            {
                b = (c_remainder - b_remainder) / 1000;

            }

            c = b_remainder;

            StringBuilder sb = new StringBuilder();
            // a is not capped at 999: int.MaxValue gives a = 2147, which expand reads as twenty
            // one hundred forty seven.
            if (a > 0)
            {
                sb.Append(expand(a) + " million");
            }

            if (b > 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }

                sb.Append(expand(b) + " thousand");
            }

            if (c > 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }

                sb.Append(expand(c));
            }

            return sb.ToString();

        }

        /// <summary>
        /// Under 20 it uses teens, under 100 it joins a tens word to the spelled remainder, and
        /// otherwise it spells the hundreds count before hundred and then the rest, so 345 becomes
        /// three hundred forty five.
        /// </summary>
        private static string expand(int n)
        {
            if (n < 20)
            {
                return teens[n];
            }

            if (n < 100)
            {
                int tenx = (n - (n % 10)) / 10;
                return tens[tenx] + " " + expand(n - (tenx * 10));

            }
            else
            {
                int hund = (n - (n % 100)) / 100;
                return expand(hund) + " hundred " + expand(n - (hund * 100));
            }
        }

        private static readonly string[] ones = new string[]{
            "", "one", "two", "three", "four",
            "five", "six", "seven", "eight", "nine"
        };

        /// <summary>
        /// Indexed by the tens digit; entries 0 and 1 are empty because values below 20 come from
        /// teens.
        /// </summary>
        private static readonly string[] tens = new string[]{
            "", "", "twenty", "thirty", "forty", "fifty",
            "sixty", "seventy", "eighty", "ninety"
        };

        private static readonly string[] hundreds = new string[]{
            "", "C", "CC", "CCC", "CD", "D",
            "DC", "DCC", "DCCC", "CM"
        };

        /// <summary>
        /// Indexed directly by the values 0 to 19, with index 0 as the empty word.
        /// </summary>
        private static readonly string[] teens = new string[]{
            "", "one", "two", "three", "four",
            "five", "six", "seven", "eight", "nine", "ten",
            "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen",
            "seventeen", "eighteen", "nineteen"
        };
    }
}
