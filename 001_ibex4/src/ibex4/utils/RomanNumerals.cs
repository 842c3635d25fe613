/*
 * Builds an upper-case Roman numeral from an int. It reads the decimal digits from the right,
 * picks the ones, tens, hundreds or thousands table by digit position, and pushes each fragment
 * onto a stack so that popping puts the most significant first. A digit with no table entry
 * becomes ERR.
 */
using System;
using System.Collections;
using System.Text;
using ibex4.utils.helpers;

namespace ibex4.utils
{
    internal class RomanNumerals
    {
        public static string convert(int n)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(n);
            String result = sb.ToString();


            // For 1994, the digits 4, 9, 9 and 1 push IV, XC, CM and M, and popping yields
            // MCMXCIV.
            Stack thestack = new Stack();
            int i = 0;
            while (i < result.Length)
            {
                int i2 = result.Length - i - 1;
                String c = result.Substring(i2, 1);

                // The minus sign of a negative n is not a digit, so Convert.ToInt32 throws
                // FormatException here.
                int ci = Convert.ToInt32(c, ByteHelper.NZFormat);
                // Reset to ones for each digit, so a fifth or later digit, which matches no case,
                // is also looked up in ones.
                String[] arrayToUse = ones;
                switch (i)
                {
                    case 0:
                        arrayToUse = ones;
                        break;
                    case 1:
                        arrayToUse = tens;
                        break;
                    case 2:
                        arrayToUse = hundreds;
                        break;
                    case 3:
                        arrayToUse = thousands;
                        break;
                }
                // Thousands stop at MMMM, so 5000 pushes ERR. An n of 0 gives the empty string.
                if (ci >= 0 && ci < arrayToUse.Length)
                {
                    thestack.Push(arrayToUse[ci]);
                }
                else
                {
                    thestack.Push("ERR");
                }

                i++;
            }

            StringBuilder out_sb = new StringBuilder();
            while (thestack.Count != 0)
            {
                String poppedResult = (String)thestack.Pop();
                out_sb.Append(poppedResult);
            }


            return out_sb.ToString();
        }

        private static readonly string[] ones = new string[]{
             "", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX" };

        private static readonly string[] tens = new string[]{
             "", "X", "XX", "XXX", "XL", "L", "LX", "LXX", "LXXX", "XC" };

        private static readonly string[] hundreds = new string[]{
             "", "C", "CC", "CCC", "CD", "D", "DC", "DCC", "DCCC", "CM" };

        private static readonly string[] thousands = new string[]{
             "", "M", "MM", "MMM", "MMMM" };
    }
}
