/*
 * Static helpers that convert ints to and from objects and strings and format numbers as page
 * numbers. When a page-number callback is set it takes over the formatting; otherwise the method
 * picks roman, English-word or plain decimal form from the format token. Parse failures fall back
 * to 0, with a logged warning.
 */
using System;
using System.Text;

using ibex4.logging;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.renderer;


namespace ibex4.utils.helpers
{
   internal class IntHelper
   {

#pragma warning disable 1591
      /// <summary>
      /// Max Int value (equals 2^31-1)
      /// </summary>
      public const int MaxValue =2147483647;
#pragma warning restore 1591
      /// <summary>
      /// Private constructor: the class is used only through its static members.
      /// </summary>
      private IntHelper() { }

      public static int ceiling(double value)
      {
         // Rounds up before truncating to int. Example: 2.1 gives 3 and -2.1 gives -2.
         return (int)Math.Ceiling(value);
      }

      /// <summary>
      /// Return a page number display in roman, english or western numeral form.
      /// </summary>
      /// <param name="number_format"> e.g. roman, or western </param>
      public static string formatNumberMaybeRoman(RenderingContext rc, string number_format, int number)
      {
         string buff = "";
         // A registered callback handles every format, including "i" and "e".
         IPageNumberFormatCallback call_back = rc.getPageNumberFormatCallback();
         if (call_back != null)
         {
            buff = call_back.Format(number_format, number);
         }
         else
         {
            // "i" and "I" choose roman numerals and "e" and "E" English words, with the lowercase
            // token giving lowercase text. If a converter returns null, null is returned. Any
            // other token gives plain decimal digits.
            if ("i".Equals(number_format) || "I".Equals(number_format))
            {
               buff = RomanNumerals.convert(number);
               if (null != buff)
               {
                  if ("i".Equals(number_format))
                  {
                     buff = buff.ToLower();
                  }
               }
            }
            else if ("e".Equals(number_format) || "E".Equals(number_format))
            {
               buff = EnglishNumerals.convert(number);
               if (null != buff)
               {
                  if ("e".Equals(number_format))
                  {
                     buff = buff.ToLower();
                  }
               }
            }
            else
            {
               StringBuilder sb = new StringBuilder();
               sb.Append(number);
               buff = sb.ToString();
            }
         }
         return buff;
      }

      /// <summary>
      /// A null object gives 0; anything else must be a boxed int, because unboxing to int throws
      /// InvalidCastException for other types.
      /// </summary>
      public static int intFromObject(object obj)
      {
         if (null == obj)
         {
            return 0;
         }
         return (int)obj;
      }

      /// <summary>
      /// Null or unparsable text gives 0; a bad value is logged as a warning instead of thrown.
      /// Example: "abc" returns 0, the same as "0".
      /// </summary>
      public static int intFromString(string str)
      {
         if (null == str)
         {
            return 0;
         }
         int res = 0;
         try
         {
            res = System.Convert.ToInt32(str, ByteHelper.NZFormat );
         }
         catch (System.Exception)
         {
            Logger.getLogger().warning("cannot parse \"" + str + "\"");
         }
         return res;
      }

      /// <summary>
      /// Null gives false. Every character must pass CharHelper.IsDigit, and an empty string gives
      /// true because the loop never runs.
      /// </summary>
      public static bool isInt(string str)
      {
         if (null == str)
         {
            return false;
         }
         for (int i = 0; i < str.Length; i++)
         {
            if (!CharHelper.IsDigit(str[i]))
            {
               return false;
            }
         }
         return true;
      }

      public static string stringFromLong(long n)
      {
         return System.Convert.ToString(n, ByteHelper.NZFormat );
      }

      /// <summary>
      /// A null object gives 0; anything else must be a boxed short, or the unboxing throws
      /// InvalidCastException.
      /// </summary>
      public static short shortFromObject(object obj)
      {
         if (null == obj)
         {
            return 0;
         }
         return (short)obj;
      }
   }
}
