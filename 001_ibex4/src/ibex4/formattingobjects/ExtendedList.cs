using System;
using System.Collections;
using System.Collections.Generic;

using ibex4.interfaces;
using ibex4.collections;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// A List that knows what it is for (why does List hide the concept of an empty list under such
	/// an incomprehensible name as Count?).
	/// Also knows how to visit and provides miscellaneous conveniences.
	/// </summary>
	/// <typeparam name="T">What you want to put in the list </typeparam>
	class ExtendedList<T> : List<T>, ICloneable
	{
		/// <summary>
		/// Each instance takes the current __seed value and advances it.
		/// </summary>
		public int sequence = whatever.__seed++;

		public ExtendedList() : base()
		{
		}

		/// <summary>
		/// Copies the subset of the collection that can be represented as a List.
		/// </summary>
		/// <param name="other">The other collection</param>
		public ExtendedList(System.Collections.ICollection other) : base()
		{
			// A null collection gives an empty list, and items that are not a T are silently
			// skipped.
			if (other != null)
				foreach (var v in other)
					if (v is T)
						Add((T)v);
		}

		/// <summary>
		/// Shallow copy (copies the references, there are now twice as many references...).
		/// </summary>
		/// <param name="other"></param>
		public ExtendedList(ExtendedList<T> other) :base()
		{
			foreach (var v in other)
				push_back(v);
		}

		static public int size(ExtendedList<T> list)
		{
			// A null list counts as empty.
			if (list == null)
				return 0;

			return list.size();
		}

		static public bool empty(ExtendedList<T> list)
		{
			if (list == null)
				return true;

			return list.empty();
		}

		public int size()
		{
			return Count;

		}

		public void clear()
		{
			Clear();
		}

		public ExtendedList<T> push_back(T item)
		{
			Add(item);
			return this;
		}

		public void insert_before(T before, T insert_this)
		{
			for (int i=0; i<Count; i++)
			{
				// Matches by reference identity, not Equals, and inserts only before the first
				// match. If nothing matches, the list is unchanged.
				if ((object)getAt(i) == (object)before)
				{
					Insert(i, insert_this);
					return;
				}
			}
		}

		public void push_front(T item)
		{
			Insert(0,item);
		}

		public void push_front_range(ExtendedList<T> other)
		{
			// Each item goes to index 0 in turn, so the range ends up reversed: pushing [a,b,c]
			// onto [x] gives [c,b,a,x]. Use add_range_front to keep the order.
			foreach(var v in other)
				push_front(v);
		}

		public bool empty()
		{
			return Count == 0;
		}
		
		public bool contains(T element)
		{
			return Contains(element);
		}
		
		public void accept(IVisitor visitor)
		{
			if (Count < 1)
				return;

			foreach (var element in this)
			{
			   if (element is IVisitable)
			   {
				    var visitable_element = (IVisitable) element;
				    visitable_element.accept(visitor);
			   }
			   // Finished is checked after every element, including ones that are not visitable,
			   // so the visit stops right after the element that ended it.
			   if (visitor.getFinished())
			       break;
			}
		}

		public void truncate(int len)
		{
			if (len<Count)
			RemoveRange(len, Count-len);
		}

		public ExtendedList<T> reversed()
		{
			var ret = new ExtendedList<T>();
			var sa = ToArray();

			for (int i=sa.Length-1; i>=0; i--)
			{
				ret.push_back(sa[i]);
			}
			return ret;
		}
		
		public void remove_at(int index)
		{
		    // Indexes at or past the end are ignored.
		    if (index < Count)
		       RemoveAt(index);
		}
		
		/// <summary>
		/// Unlike first, this throws on an empty list instead of returning default.
		/// </summary>
		public T last()
		{
			return this[Count - 1];
		}

		public object last_untyped()
		{
			return last();
		}

		public T first()
		{
			if (Count == 0) return default(T);
			return this[0];
		}

		public object getAtUntyped(int index)
		{
			return this[index];
		}

		public void setAt(int index, T ob)
		{
			this[index] = ob;
		}

		public T getAt(int index)
		{
			return this[index];
		}

		public T remove_first()
		{
			var ret = this[0];
			RemoveAt(0);
			return ret;
		}

        public void remove_first_n(int n)
        {
        	while (n>0)
        	{
        		RemoveAt(0);
        		n--;
        	}
        }
		
		
		public void remove(T obj)
		{
		    Remove(obj);
		}
		
		public void remove_last()
		{
		    if (Count > 0)
		       RemoveAt(Count-1);
		}

		public int count(ListCounter counter)
		{
			int total = 0;
			if (!this.empty())
			{
			   foreach (T thiso in this)
			   {
			      // The element that triggers break_out is still counted if include_in_total
			      // accepts it.
			      if (counter.include_in_total(thiso))
					total++;

			      if (counter.break_out(thiso))
					break;
			   }
			}
			return total;
		}

		public virtual object Clone()
		{
			var newone = new ExtendedList<T>();
			foreach (T thiso in this)
			{
			   // Elements that are not ICloneable are left out of the copy, so the clone can be
			   // shorter than the source.
			   if (thiso is ICloneable)
			   {
			      ICloneable c = (ICloneable) thiso;
			      newone.Add((T)c.Clone());
			   }
			}
			return newone;
		}

		public void add_range(ExtendedList<T> other)
		{
			AddRange(other);
		}

		public void add_range_front(ExtendedList<T> other)
		{
			InsertRange(0, other);
		}

		public void add_range(IEnumerable other)
		{
			if (other != null)
				foreach(T c in other)
					push_back(c);
		}

		/// <summary>
		/// Slow because we don't have the reverse iterator - we have
		/// to start from the front to find the existing element and
		/// keep iterating forward on insertion. We can't move it
		/// backwards from the insertion point because we don't have the
		/// iterator.
		/// </summary>
		/// <param name="existing"></param>
		/// <param name="inserted"></param>
		public void insert_after(T existing, T inserted)
		{
			for (int i=0; i<Count; i++)
			{
			    // The loop keeps going after a match, so every occurrence of existing gets
			    // inserted after it.
			    if ((object)this[i] == (object)existing)
				{
					Insert(i+1,inserted);
				}
			}
		}

		public int find(T existing)
		{
            for (int i=0; i<Count;i++)
            {
            	if ((object)this[i]==(object)existing)
            		return i;
            }

			return -1;
		}

		public ExtendedList<T> subset(ListSelector selector)
		{
			var ret = new ExtendedList<T>();

			if (this.empty())
				return ret;

			for (int i = 0; i < this.size(); i++)
			{
				T el = this[i];
				if (selector.include_in_subset(el))
					ret.Add(el);

				// The element that makes the selector finished has already been considered for the
				// subset.
				if (selector.finished())
					break;
			}
			return ret;
		}

		/// <summary>
		/// Usual caveats about not passing any child elements that
		/// want to know who their parent is, if still relevant.
		/// </summary>
		/// <param name="one"></param>
		/// <param name="two"></param>
		/// <returns></returns>
		static public ExtendedList<T> make2ObjectList(T one, T two)
		{
			var ret = new ExtendedList<T>();
			// Null arguments are dropped, so the result holds zero, one or two items.
			if (one != null)
				ret.push_back(one);
			if (two != null)
				ret.push_back(two);

			return ret;
		}

		static public ExtendedList<T> make1ObjectList(T one)
		{
			var ret = new ExtendedList<T>();
			if (one != null)
				ret.push_back(one);

			return ret;
		}

		public ExtendedList<T> tail(int n)
		{
			var ret = new ExtendedList<T>();
			// If n is at or past Count, this returns an empty list.
			for (int i=n; i<Count; i++)
				ret.push_back(this[i]);

			return ret;
		}


    }
}
