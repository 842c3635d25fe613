using System;
using System.Collections.Generic;

namespace ibex4.collections
{
	/// <summary>
	/// A Dictionary that knows what it is for: looking up a key that is not there gives
	/// default(V) (null for reference types) instead of throwing, assigning through the
	/// indexer adds or replaces, and it has the Java-like conveniences (get, setObject,
	/// empty, size...) that the rest of the code uses. The map counterpart of
	/// ibex4.formattingobjects.ExtendedList.
	/// </summary>
	/// <typeparam name="K">The key type</typeparam>
	/// <typeparam name="V">The value type</typeparam>
	internal class ExtendedMap<K, V> : Dictionary<K, V>
	{
		public ExtendedMap() : base()
		{
		}

		/// <summary>
		/// Shallow copy (copies the references to keys and values).
		/// </summary>
		/// <param name="other">The map to copy, may be null</param>
		public ExtendedMap(ExtendedMap<K, V> other) : base()
		{
			if (other != null)
				foreach (var kv in other)
					this[kv.Key] = kv.Value;
		}

		/// <summary>
		/// The value for the key, or default(V) if the key (or the key itself) is absent.
		/// Assigning adds the key or replaces its value.
		/// </summary>
		public new V this[K key]
		{
			get
			{
				return get(key);
			}
			set
			{
				base[key] = value;
			}
		}

		static public bool empty(ExtendedMap<K, V> map)
		{
			if (map == null)
				return true;

			return map.empty();
		}

		static public int size(ExtendedMap<K, V> map)
		{
			if (map == null)
				return 0;

			return map.size();
		}

		public bool empty()
		{
			return Count == 0;
		}

		public int size()
		{
			return Count;
		}

		public void clear()
		{
			Clear();
		}

		public V get(K key)
		{
			V value;
			if (key != null && TryGetValue(key, out value))
				return value;

			return default(V);
		}

		public V getObject(K key)
		{
			return get(key);
		}

		public void setObject(K key, V value)
		{
			base[key] = value;
		}

		public string getString(K key)
		{
			return (object)get(key) as string;
		}

		public void setString(K key, V value)
		{
			base[key] = value;
		}

		public void remove(K key)
		{
			if (key != null)
				Remove(key);
		}
	}
}
