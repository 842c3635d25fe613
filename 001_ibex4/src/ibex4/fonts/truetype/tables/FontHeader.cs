/*
 * Holds a font's names and style data; italic and bold come from bits 0 and 5 of selection, so
 * selection 33 sets both.
 */
using System.Collections.Generic;

namespace ibex4.fonts.truetype.tables
{
	class FontHeader 
	{
		public string fontName;
		public string style;
		public string fullName;
		public int weightClass;
		public int selection;
		public List<string> additionalFontNames;
		internal bool IsBitSet(int b, int pos)
		{
			return (b & (1 << pos)) != 0; 
		}
		internal bool italic()
		{
			return IsBitSet(selection, 0);
		}
		internal bool bold()
		{
			return IsBitSet(selection, 5);
		}
	}
}
