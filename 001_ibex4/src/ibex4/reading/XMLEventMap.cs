using System.Collections.Generic;

namespace ibex4.reading
{
	/// <summary>
	/// Maps an element's local name to the XMLEventHandler which handles it.
	/// The look-up by name answers null for a name that has no handler.
	/// </summary>
	internal class XMLEventMap
	{
		private readonly Dictionary<string, XMLEventHandler> _handlers = new Dictionary<string, XMLEventHandler>();

		public XMLEventMap()
		{
		}

		/// <summary> register the handler for an element name (a later one replaces an earlier one) </summary>
		public void Add(string name, XMLEventHandler handler)
		{
			_handlers[name] = handler;
		}

		/// <summary> the handler for the element name, or null </summary>
		public XMLEventHandler this[string name]
		{
			get
			{
				if (name == null)
				{
					return null;
				}
				XMLEventHandler handler;
				if (_handlers.TryGetValue(name, out handler))
				{
					return handler;
				}
				return null;
			}
		}
	}
}
