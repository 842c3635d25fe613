/*
 * Builds static lookup tables of property names and ids once, in the static constructor. These are
 * the shorthand names, the shorthand plus compound names, the names that must not be trimmed, and
 * the ids that are inherited or must be appended anyway. Named constants alias common property
 * ids.
 */
using ibex4.collections;
using System.Collections.Generic;
using ibex4.formattingobjects;
using ibex4.constants;
namespace ibex4.logical
{
  class PropertyConstants
  {
    /// <summary>
    /// Holds the shorthand entries copied at the time of the copy loop, plus the four space-*
    /// compound names.
    /// </summary>
    public static ExtendedMap<string, int> _shortHandAndCompoundPropertyList;
    public static ExtendedMap<string, int> _shortHandPropertyList;
    /// <summary>
    /// Its only entry is "character", mapped to itself.
    /// </summary>
    public static ExtendedMap<object, object> _propertiesWhichShouldNotBeTrimmed;
    public static short[] _inheritedOrShouldBeInheritedProperties;
    // property ids under the names their callers use; width is the inline-progression-dimension
    public const short INLINE_PROGRESSION_DIMENSION = Ids.INLINE_PROGRESSION_DIMENSION;
    public const short WIDTH = Ids.INLINE_PROGRESSION_DIMENSION;
    public const short LINE_HEIGHT = Ids.LINE_HEIGHT;
    public const short SPACE_END = Ids.SPACE_END;
    public const short SPACE_START = Ids.SPACE_START;
    public const short START_INDENT = Ids.START_INDENT;
    public const short SUPPRESS_AT_LINE_BREAK = Ids.SUPPRESS_AT_LINE_BREAK;
    public const short WHITESPACE_TREATMENT = Ids.WHITE_SPACE_TREATMENT;
    static PropertyConstants()
    {
      PropertyConstants._shortHandAndCompoundPropertyList = new ExtendedMap<string, int>();
      PropertyConstants._shortHandPropertyList = new ExtendedMap<string, int>();
      PropertyConstants._propertiesWhichShouldNotBeTrimmed = new ExtendedMap<object, object>();
      PropertyConstants._propertiesWhichShouldNotBeTrimmed.Add("character", "character");
      PropertyConstants._shortHandPropertyList.Add("background", 1);
      PropertyConstants._shortHandPropertyList.Add("background-position", 1);
      PropertyConstants._shortHandPropertyList.Add("border", 1);
      PropertyConstants._shortHandPropertyList.Add("border-bottom", 1);
      PropertyConstants._shortHandPropertyList.Add("border-color", 1);
      PropertyConstants._shortHandPropertyList.Add("border-left", 1);
      PropertyConstants._shortHandPropertyList.Add("border-right", 1);
      PropertyConstants._shortHandPropertyList.Add("border-style", 1);
      PropertyConstants._shortHandPropertyList.Add("border-spacing", 1);
      PropertyConstants._shortHandPropertyList.Add("border-top", 1);
      PropertyConstants._shortHandPropertyList.Add("border-width", 1);
      PropertyConstants._shortHandPropertyList.Add("font", 1);
      PropertyConstants._shortHandPropertyList.Add("margin", 1);
      PropertyConstants._shortHandPropertyList.Add("padding", 1);
      PropertyConstants._shortHandPropertyList.Add("page-break-before", 1);
      PropertyConstants._shortHandPropertyList.Add("page-break-after", 1);
      PropertyConstants._shortHandPropertyList.Add("page-break-inside", 1);
      PropertyConstants._shortHandPropertyList.Add("position", 1);
      PropertyConstants._shortHandPropertyList.Add("size", 1);
      PropertyConstants._shortHandPropertyList.Add("vertical-align", 1);
      PropertyConstants._shortHandPropertyList.Add("white-space", 1);
      PropertyConstants._shortHandPropertyList.Add("text-decoration", 1);
      // The copy happens here, so border-break, ibex:bleed-width and ibex:trim-width, which are
      // added below, end up in _shortHandPropertyList but not in
      // _shortHandAndCompoundPropertyList. Moving those adds above this loop would change that.
      foreach (KeyValuePair<string, int> keyValuePair in PropertyConstants._shortHandPropertyList)
        PropertyConstants._shortHandAndCompoundPropertyList.Add(keyValuePair.Key, keyValuePair.Value);
      // The compound space properties go only into the combined list, not into the shorthand list.
      PropertyConstants._shortHandAndCompoundPropertyList.Add("space-after", 1);
      PropertyConstants._shortHandAndCompoundPropertyList.Add("space-end", 1);
      PropertyConstants._shortHandAndCompoundPropertyList.Add("space-start", 1);
      PropertyConstants._shortHandAndCompoundPropertyList.Add("space-before", 1);
      PropertyConstants._shortHandPropertyList.Add("border-break", 1);
      PropertyConstants._shortHandPropertyList.Add("ibex:bleed-width", 1);
      PropertyConstants._shortHandPropertyList.Add("ibex:trim-width", 1);
      ExtendedList<short> extendedIntList = new ExtendedList<short>();
      // Ids 0 to 343 are scanned in order, so the resulting array is ascending. Both Ids arrays
      // must have at least 344 entries, or the indexing throws.
      for (short i = 0; i < 344; ++i)
      {
        // An id is kept if either flag is set. For example, a property that is not inherited but
        // is marked appendEvenIfNotInherited is still included.
        if (Ids.inherited[i] || Ids.appendEvenIfNotInherited[i])
          extendedIntList.push_back(i);
      }
      PropertyConstants._inheritedOrShouldBeInheritedProperties = extendedIntList.ToArray();
    }
  }
}
