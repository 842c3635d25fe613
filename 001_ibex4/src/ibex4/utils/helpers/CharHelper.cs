/*
 * Character tests in which the non-breaking space (code 160) does not count as whitespace.
 */
using System;
namespace ibex4.utils.helpers
{
class CharHelper
  {
    public static bool IsWhiteSpace(char c)
    {
      if ((int) c == 160)
        return false;
      return char.IsWhiteSpace(c);
    }
    public static bool IsDigit(char c)
    {
      return char.IsDigit(c);
    }
  }
}
