/*
 * Static helpers that copy every entry of one collection into another, leaving the source
 * unchanged.
 */
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.utils.helpers {
	internal class ListHelper {
		private ListHelper() { }

		/// <summary>
		/// Appends in source order, after any items addee already holds.
		/// </summary>
		public static void addAll(ExtendedList<object> addee, ExtendedList<object> source) {
			var e = source.GetEnumerator();
			while (e.MoveNext()) {
				addee.push_back(e.Current);
			}
		}

		/// <summary>
		/// A key already present in addee is overwritten with the source value.
		/// </summary>
		public static void addAll(ExtendedMap<object, object> addee, ExtendedMap<object, object> source) {
			foreach (var kvp in source) {
				addee[kvp.Key] = kvp.Value;
			}
		}
	}
}
