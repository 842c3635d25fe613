using System.Collections.Generic;

namespace ibex4.svg
{
	/// <summary>
	/// Orders CSS matches paired with their index by specificity (CssMatchComparer), and those of equal
	/// specificity by index, so that sorting keeps their order.
	/// </summary>
	internal class IndexedCssMatchComparer : IComparer<KeyValuePair<int, object>>
	{
		private readonly CssMatchComparer _cmp = new CssMatchComparer();

		public int Compare(KeyValuePair<int, object> a, KeyValuePair<int, object> b)
		{
			int r = _cmp.Compare(a.Value, b.Value);
			return r != 0 ? r : a.Key.CompareTo(b.Key);
		}
	}
}
