/*
 * Builds a PDF outline (bookmark) entry that points to a named destination and can carry bold,
 * italic and a text color. The base class calls appendDetailsOfDestination and then
 * appendOtherFields while it builds the entry's dictionary in makePDFObjects.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;


namespace ibex4.destinations.pdf {
	class FOOutlineEntry : OutlineEntry {


		public FOOutlineEntry(string destinationId, string title, bool open, string color, bool bold, bool italic): base(0, title, null, 0, 0, open) {
			m_destinationId = destinationId;
			_color = color;
			_bold = bold;
			_italic = italic;
		}

		protected override void appendDetailsOfDestination() {
			// See SECTION 8.2.3 "Outline Destinations" of the PDF spec.
			PrimitiveString dest = new PrimitiveString(this, m_destinationId);
			addEntry(Names.DEST, dest);
		}

		protected override void appendOtherFields() {

			// Style flag bits: bold sets 2 and italic sets 1, so bold italic gives 3. The F entry
			// is written only when at least one bit is set.
			int f = 0;
			if (_bold) {
				f |= 2;
			}
			if (_italic) {
				f |= 1;
			}

			if (f != 0) {
				addEntry(Names.F, new PrimitiveInteger(f));
			}

			// A null color or the literal name "black" writes no C entry.
			if (_color != null && !"black".Equals(_color)) {
				addEntry(Names.C, new PrimitiveArrayOfFloats(PDFColorFactory.getColorVector(null, ibex4.color.ColorFactory.make(_color))));
			}
		}


		string m_destinationId;

		string _color;
		bool _bold;
		bool _italic;

	}

}
