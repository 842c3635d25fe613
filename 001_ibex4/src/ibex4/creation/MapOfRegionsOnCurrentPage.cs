using ibex4.collections;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.creation
{
	/// <summary>
	/// Summary description for MapOfRegionsOnCurrentPage.
	/// </summary>
	internal class MapOfRegionsOnCurrentPage : ExtendedMap<object,object>
	{
		/// <summary>
		/// Adds no members of its own; keys and values are untyped objects, so callers must cast.
		/// </summary>
		public MapOfRegionsOnCurrentPage() { }
	}
}
