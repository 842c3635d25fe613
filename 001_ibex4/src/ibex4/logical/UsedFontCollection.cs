/*
 * Gathers the fonts used by writable objects into one map keyed by font object. Objects that
 * implement IEnumerateUsedFonts add their own fonts, and any other object is ignored. The keys are
 * turned into a font dictionary, and the values are resolved to physical fonts and added to the
 * rendering context's catalog.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;
using System.Collections.Generic;
namespace ibex4.logical 
{ 
	/// <summary>
	/// Part of document cataloguing. Keeps track of which fonts are used in part
	/// of the document.
	/// </summary>
	internal class UsedFontCollection {

		/// <summary>
		/// Through addFont, the key and the value are the same font object.
		/// </summary>
		private ExtendedMap<object, object> _fonts = new ExtendedMap<object, object>();

		public void addFontsUsedByObjects(RenderingContext rc, ListOfWritables writables)
		{
			// A null or empty list adds nothing and leaves the map as it was.
			if (writables == null || writables.Count == 0)
			{
				return;
			}

			foreach (var generic in writables)
			{
				addFontsUsedByObject(rc, generic);
			}
		}

		public void addFontsUsedByObject(RenderingContext rc, object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is IEnumerateUsedFonts)
			{
				IEnumerateUsedFonts o = (IEnumerateUsedFonts)obj;

				o.getFonts(rc, _fonts);
			}
		}
		
		public bool isEmpty()
		{
			return _fonts.Count == 0;
		}

		public PrimitiveDictionary makeDictionary(RenderingContext rc)
		{
			ExtendedList<object> keys = new ExtendedList<object>();
			
			// Only the keys are passed on, in the order the map enumerates them.
			foreach (KeyValuePair<object, object> item in _fonts)
			{
				keys.push_back(item.Key);
			}
			return FontDictionaryFactory.make(keys, rc);
		}

		public void writeUnwrittenFontsToObjectList(RenderingContext rc)
		{
			foreach (KeyValuePair<object, object> item in _fonts)
			{
				// Each stored value is cast to ILogicalFont and mapped to its physical font before
				// being added to the catalog.
				ILogicalFont f = (ILogicalFont)item.Value;
				RenderingContext r = rc;
				IPhysicalFont pf = r.getPhysicalFontFromLogicalFont(rc, f);
				rc.getCatalog().addFont(pf);
			}
		}

		public int size()
		{
			return _fonts.Count;
		}

		public void addFont(ILogicalFont f)
		{
			// Adding the same font again overwrites its entry instead of creating a second one.
			_fonts[f] = f;
		}

		public void addFont(ILogicalFontRO f)
		{
			_fonts[f] = f;
		}

		public ExtendedMap<object,object> getMap()
		{
			return _fonts;
		}
	}
}
