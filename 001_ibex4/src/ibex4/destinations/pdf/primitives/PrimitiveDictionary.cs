using System.Collections.Generic;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives
{
	/// <summary>
	/// A direct PDF dictionary, written inline as &lt;&lt; /Key value ... &gt;&gt;.
	/// Keys are names; a key added twice keeps its place and takes the later value.
	/// Entries are written in the order they were first added. A value that is an
	/// indirect PDF object is written as a reference to it.
	/// </summary>
	internal class PrimitiveDictionary : Primitive
	{
		private readonly List<Name> _keys = new List<Name>();
		private readonly Dictionary<Name, object> _entries = new Dictionary<Name, object>();

		public PrimitiveDictionary()
		{
		}

		public PrimitiveDictionary addEntry(Name key, object value)
		{
			if (key == null || value == null)
			{
				return this;
			}
			if (!_entries.ContainsKey(key))
			{
				_keys.Add(key);
			}
			_entries[key] = value;
			return this;
		}

		public bool contains(Name key)
		{
			return key != null && _entries.ContainsKey(key);
		}

		public bool getIsEmpty()
		{
			return _keys.Count == 0;
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			rc.startMap();
			foreach (Name key in _keys)
			{
				object value = _entries[key];
				if (!(value is IWriteableAsPDF))
				{
					continue;
				}
				key.writeAsPDF(rc);
				rc.space();
				if (value is PDFObject)
				{
					((PDFObject)value).getReference(rc);
				}
				else
				{
					((IWriteableAsPDF)value).writeAsPDF(rc);
				}
				rc.cr();
			}
			rc.endMap();
		}
	}
}
