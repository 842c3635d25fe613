/*
 * Maps a relative property id to its absolute id for the "lr-tb" and "rl-tb" writing modes. Any
 * other mode, including null, returns the id unchanged.
 */
using System;
namespace ibex4.utils
{
class RelativeAttributeTranslator
  {
    private RelativeAttributeTranslator()
    {
    }
    public static short findAbsoluteId(string writingMode, short id)
    {
      if ("lr-tb".Equals(writingMode))
        return LeftToRightTopToBottomAttributeTranslator.findAbsoluteId(id);
      if ("rl-tb".Equals(writingMode))
        return RightToLeftTopToBottomAttributeTranslator.findAbsoluteId(id);
      return id;
    }
  }
}
