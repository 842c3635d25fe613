using System;

namespace ibex4.collections
{
	/// <summary>
	/// Decides, for ExtendedList.count, which elements are counted and at which
	/// element the count stops.
	/// </summary>
	internal abstract class ListCounter
	{
		/// <summary>
		/// True if the count stops at this element (after deciding whether it is counted).
		/// </summary>
		public abstract bool break_out(object test);

		/// <summary>
		/// True if this element is counted.
		/// </summary>
		public abstract bool include_in_total(object test);
	}
}
