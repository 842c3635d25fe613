/*
 * Maps a few common wrong attribute names to the correct property name and logs an info hint when
 * one of them is used.
 */
using ibex4.collections;
using ibex4.logging;
namespace ibex4.utils
{
class AttributeSuggester
  {
    private static ExtendedMap<string, string> _attribute_to_suggestion_map;
    private AttributeSuggester()
    {
    }
    static AttributeSuggester()
    {
      AttributeSuggester._attribute_to_suggestion_map = new ExtendedMap<string, string>();
      AttributeSuggester._attribute_to_suggestion_map["indent-left"] = "start-indent";
      AttributeSuggester._attribute_to_suggestion_map["indent-right"] = "end-indent";
      AttributeSuggester._attribute_to_suggestion_map["left-indent"] = "start-indent";
      AttributeSuggester._attribute_to_suggestion_map["right-indent"] = "end-indent";
      AttributeSuggester._attribute_to_suggestion_map["align"] = "text-align";
      AttributeSuggester._attribute_to_suggestion_map["refid"] = "ref-id";
    }
    public static void suggest(string badName)
    {
      // A null name is ignored and nothing is logged.
      if (badName == null)
        return;
      // The lookup uses the lowercased name, so "Align" matches "align". The log message still
      // shows the name as written.
      string str = AttributeSuggester._attribute_to_suggestion_map[badName.ToLower()];
      // When the lookup gives null, nothing is logged.
      if (str == null)
        return;
      Logger.getLogger().info("The attribute '" + badName + "' is not recognised, try '" + str + "'");
    }
  }
}
