/*
 * Builds the PDF document outline. Entries are registered by their position path and nested under
 * their parent entries, then rendered with the outline root first and the top-level entries after
 * it. Each top-level entry is given its previous and next siblings.
 */
using System.Text;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.io;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
    using PrimitiveInteger = ibex4.destinations.pdf.primitives.PrimitiveInteger;
    using IndirectReference = ibex4.destinations.pdf.primitives.IndirectReference;
    using StringBuilder = System.Text.StringBuilder;
    using StringHelper = ibex4.utils.helpers.StringHelper;

	internal class OutlineTree : PDFDictionary
	{
		private RenderingContext m_rc;
		private ExtendedList<OutlineEntry> m_entries = new ExtendedList<OutlineEntry>();
		/// <summary>
		/// Maps a path key such as "2.5." to its entry, both to reject duplicates and to find a
		/// child's parent.
		/// </summary>
		private ExtendedMap<object, object> _entriesByKey = new ExtendedMap<object, object>();

		public OutlineTree(RenderingContext rc) : base(rc.getNext())
		{
			m_rc = rc;
		}

		/// <summary>
		/// Builds a key from the stack: for [2,5] the loop gives parentKey "2." and keyString
		/// "2.5.". An entry with an empty title, or with a key already present, is ignored.
		/// </summary>
		public void addOutlineEntry(ExtendedList<int> stack, string destinationId, string title, bool open, string color, bool bold, bool italic)
		{
			if (StringHelper.empty(title))
			{
				return;
			}
			var key = new StringBuilder();
			string parentKey = null;
			for (int i = 0; i < stack.Count; i++)
			{
				parentKey = key.ToString();
				key.Append(stack[i]).Append('.');
			}
			string keyString = key.ToString();

			bool exists = _entriesByKey[keyString] != null;
			if (exists)
			{
				return;
			}

			// Stack depth is the outline level; level 1 entries become top-level, and deeper ones
			// attach to the entry whose key is one step shorter.
			int level = stack.Count;

			OutlineEntry entry = new FOOutlineEntry(destinationId, title, open, color, bold, italic);

			if (level == 1)
			{
				// Object numbers are assigned only to entries that are actually kept.
				entry.setNumberIfZero(m_rc.getObjectNumberer());
				m_entries.push_back(entry);
				_entriesByKey[keyString] = entry;
			}
			else
			{
				// A parent must already have been added, so a parent must be added before any of
				// its children.
				OutlineEntry parentEntry = (OutlineEntry) _entriesByKey[parentKey];
				if (parentEntry == null)
				{
					// shouldn't happen, but just in case.
					return;
				}
				entry.setNumberIfZero(m_rc.getObjectNumberer());
				parentEntry.addChild(entry);
				_entriesByKey[keyString] = entry;
			}
		}

		/// <summary>
		/// Count, First and Last are set before the root is queued, so the root precedes its
		/// entries in objs. With three top-level entries, the middle one gets the first as prev and
		/// the last as next; the ends get null.
		/// </summary>
		public void makePDFObjects(RenderingContext rc, ExtendedList<object> objs)
		{
			if (m_entries.Count > 0)
			{
				addEntry(Names.NAME_COUNT, new PrimitiveInteger(m_entries.Count));
				addEntry(Names.FIRST, new IndirectReference(m_entries.getAt(0)));
				addEntry(Names.LAST, new IndirectReference(m_entries.getAt(m_entries.Count -  1)));
			}

			objs.push_back(new RenderedObject(rc, this));
			if (m_entries.Count > 0)
			{
				PDFObject prev = null;
				PDFObject next = null;
				var entriesArray = m_entries.ToArray();
				for (int i = 0; i < entriesArray.Length; i++)
				{
					if (i == 0)
					{
						prev = null;
					}
					else
					{
						prev = entriesArray[i-1];
					}
					if (i + 1 == entriesArray.Length)
					{
						next = null;
					}
					else
					{
						next = entriesArray[i + 1];
					}

					entriesArray[i].makePDFObjects(rc, objs, this, next, prev);
				}
			}
		}

		public bool isEmpty()
		{
			return m_entries.Count == 0;
		}
	}
}
