namespace ibex4.utils.helpers {
internal abstract class ArrayHelper {
    /// <summary>
    /// Utility that checks if an array of strings contains a specific target string.
    /// </summary>
    /// <param name="array">The array of strings to search through.</param>
    /// <param name="target">The string to search for within the array.</param>
    /// <returns>
    /// True if the target string is found within the array, otherwise false.
    /// </returns>
    public static bool contains(string [] array, string target) {
        // A null array or target gives false.
        if(array == null || target == null) {
            return false;
        }
        foreach(string s in array) {
            // Ordinal, case-sensitive comparison; null entries never match.
            if(target.Equals(s)) {
                return true;
            }
        }
        return false;
    }
}
}
