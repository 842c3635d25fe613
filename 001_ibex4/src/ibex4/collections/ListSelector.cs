using System;

namespace ibex4.collections
{
	/// <summary>
	/// Chooses the elements of a list that ExtendedList.subset copies into the subset;
	/// finished() lets the selector stop the scan early.
	/// </summary>
	internal abstract class ListSelector
	{
		/// <summary>
		/// True if the element belongs in the subset.
		/// </summary>
		public abstract bool include_in_subset(object test);

		/// <summary>
		/// True once no further element can be selected; by default the whole list is scanned.
		/// </summary>
		public virtual bool finished()
		{
			return false;
		}
	}
}
