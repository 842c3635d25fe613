using System;
using System.Collections;
using System.Collections.Generic;

namespace ibex4.collections
{
	/// <summary>
	/// An untyped map kept sorted by key (integers numerically, strings in ordinal order),
	/// like System.Collections.SortedList, but enumerating as KeyValuePair&lt;object, object&gt;
	/// and giving null for a key that is not there.
	/// </summary>
	internal class IbexSortedList : SortedDictionary<object, object>
	{
		public IbexSortedList() : base(new KeyComparer())
		{
		}

		/// <summary>
		/// The value for the key, or null if absent. Assigning adds or replaces.
		/// </summary>
		public new object this[object key]
		{
			get
			{
				object value;
				if (key != null && TryGetValue(key, out value))
					return value;

				return null;
			}
			set
			{
				base[key] = value;
			}
		}

		static public bool empty(IbexSortedList list)
		{
			if (list == null)
				return true;

			return list.Count == 0;
		}

		/// <summary>
		/// Orders strings by code point and everything else by its own IComparable.
		/// </summary>
		private class KeyComparer : IComparer<object>
		{
			public int Compare(object a, object b)
			{
				if (a is string && b is string)
					return string.CompareOrdinal((string)a, (string)b);

				return System.Collections.Comparer.Default.Compare(a, b);
			}
		}
	}
}
