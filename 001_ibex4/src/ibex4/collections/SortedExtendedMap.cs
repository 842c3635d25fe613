using System;
using System.Collections.Generic;

namespace ibex4.collections
{
	/// <summary>
	/// A SortedDictionary with the conveniences of ExtendedMap: enumerates in key order
	/// (string keys in ordinal, that is code point, order as PDF name trees want), the
	/// indexer gives default(V) for a missing key, and a null-safe static empty(map).
	/// </summary>
	/// <typeparam name="K">The key type</typeparam>
	/// <typeparam name="V">The value type</typeparam>
	internal class SortedExtendedMap<K, V> : SortedDictionary<K, V>
	{
		public SortedExtendedMap() : base(defaultComparer())
		{
		}

		private static IComparer<K> defaultComparer()
		{
			if (typeof(K) == typeof(string))
				return (IComparer<K>)(object)StringComparer.Ordinal;

			return Comparer<K>.Default;
		}

		/// <summary>
		/// The value for the key, or default(V) if the key is absent. Assigning adds or replaces.
		/// </summary>
		public new V this[K key]
		{
			get
			{
				V value;
				if (key != null && TryGetValue(key, out value))
					return value;

				return default(V);
			}
			set
			{
				base[key] = value;
			}
		}

		static public bool empty(SortedExtendedMap<K, V> map)
		{
			if (map == null)
				return true;

			return map.empty();
		}

		public bool empty()
		{
			return Count == 0;
		}

		public int size()
		{
			return Count;
		}
	}
}
