using ibex4.collections;
using ibex4.intermediateformat;
using ibex4.xml;

namespace ibex4.reading
{
	/// <summary>
	/// What an XMLEventReader hands to an XMLEventHandler when an element starts:
	/// the iterator over the intermediate format (positioned on the element),
	/// the element's attributes and the reading context with its stack of objects.
	/// </summary>
	internal class XMLEvent
	{
		/// <summary> the iterator which produced this event </summary>
		public IFIterator iterator;

		/// <summary> attributes of the element, never null while a handler runs </summary>
		public ExtendedMap<string, string> attrs;

		/// <summary> the reading context (object stack, document, current iterator) </summary>
		public XMLContext context;

		public XMLEvent()
		{
		}
	}
}
