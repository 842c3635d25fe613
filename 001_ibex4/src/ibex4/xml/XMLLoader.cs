/*
 * Loader state of two protected object-to-object maps, for elements and for ibex elements, created
 * empty with the object.
 */
using ibex4.collections;

namespace ibex4.xml
{
	internal class XMLLoader
	{
		protected ExtendedMap<object, object> _elements = new ExtendedMap<object, object> ();
		protected ExtendedMap<object, object> _ibex_elements = new ExtendedMap<object, object> ();

		public XMLLoader ()
		{
		}
	}
}
