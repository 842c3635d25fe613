/*
 * Declares two field-only data holders: an integer first and last character pair, and six string
 * font properties.
 */
using ibex4.exceptions;
using System;

namespace ibex4.fonts
{
  internal class ControlData
  {
    public int firstChar = -1;
    public int lastChar;
  }

  internal class FontParserResult
  {
    public String family, size, style,
            weight, variant, lineHeight;
  }
}
