using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// Makes the /Font entry of a resources dictionary: one entry for each font used,
	/// keyed by the resource name that the content stream's Tf operators use
	/// (the font's unique name) and pointing at the font object.
	/// </summary>
	internal static class FontDictionaryFactory
	{
		/// <summary>
		/// fonts holds the logical fonts used (ILogicalFontRO, or physical fonts);
		/// each is mapped to its physical font, which is numbered if it has no object
		/// number yet and entered in the catalog's fonts to be written.
		/// </summary>
		public static PrimitiveDictionary make(ExtendedList<object> fonts, RenderingContext rc)
		{
			PrimitiveDictionary dict = new PrimitiveDictionary();
			if (fonts == null || rc == null)
			{
				return dict;
			}
			foreach (object f in fonts)
			{
				IPhysicalFont physical = f as IPhysicalFont;
				if (physical == null && f is ILogicalFontRO)
				{
					physical = rc.getPhysicalFontFromLogicalFont(rc, (ILogicalFontRO)f);
				}
				if (physical == null)
				{
					continue;
				}
				string unique_name = physical.getUniqueName();
				if (string.IsNullOrEmpty(unique_name))
				{
					continue;
				}
				if (unique_name[0] == '/')
				{
					unique_name = unique_name.Substring(1);
				}
				if (physical.getNumber() == 0)
				{
					physical.setNumber(rc.getNext());
				}
				if (rc.getCatalog() != null)
				{
					rc.getCatalog().addFont(physical);
				}
				if (physical is IHasReference)
				{
					dict.addEntry(new Name(unique_name), new IndirectReference((IHasReference)physical));
				}
				else
				{
					dict.addEntry(new Name(unique_name), new IndirectReferenceStub(physical.getNumber()));
				}
			}
			return dict;
		}
	}
}
