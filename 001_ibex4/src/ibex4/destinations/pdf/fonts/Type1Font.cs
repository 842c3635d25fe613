/*
 * Renders a simple Type 1 font dictionary with a Widths array covering FirstChar to LastChar, plus
 * a font descriptor that carries the embedded font data. The Type1FileInMemory must be supplied,
 * through the second constructor or setSourceFont, before render, makeWidthsObject or nosubset are
 * called. render returns this dictionary first, followed by the objects produced by the
 * descriptor.
 */
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf.fonts {
	internal class Type1Font : Type1FontBase {
		private string _baseFont;
		private Type1FileInMemory _fontFileInMemory;
		private EmbeddedType1FontFile _embedded = new EmbeddedType1FontFile();
		/// <summary>
		/// Written as DW on every render, and no setter is shown.
		/// </summary>
		private int _defaultWidth = 500;
		private FontDescriptor _descriptor = new FontDescriptor();

		public Type1Font(LogicalFont logical) : base(logical) {
			_baseFont = logical.getBaseFont();
		}
		public Type1Font(LogicalFont logical, Type1FileInMemory fontFileInMemory) : base(logical) {
			_baseFont = logical.getBaseFont();
			_fontFileInMemory = fontFileInMemory;
		}

		public override string getBaseFont() {
			return _baseFont;
		}
		public void setSourceFont(Type1FileInMemory font) {
			_fontFileInMemory = font;
		}
		public FontDescriptor getDescriptor() {
			return _descriptor;
		}

		public override ExtendedList<object> render(RenderingContext rc) {
			var r = new ExtendedList<object>();
			var fd = getDescriptor();
			addEntry(Names.DW, new PrimitiveInteger(_defaultWidth));
			addEntry(Names.FIRSTCHAR, new PrimitiveInteger(_fontFileInMemory.getFirstChar()));
			addEntry(Names.LASTCHAR, new PrimitiveInteger(_fontFileInMemory.getLastChar()));
			// Object numbers are assigned before the descriptor's IndirectReference is created, so
			// the reference has a number to write.
			setNumberIfZero(rc.getObjectNumberer());
			fd.setNumberIfZero(rc.getObjectNumberer());
			addEntry(Names.WIDTHS, makeWidthsObject());
			addEntry(Names.FONTDESCRIPTOR, new IndirectReference(getDescriptor()));
			// The descriptor always gets MissingWidth 1000, whatever the font data holds.
			fd.addEntry(new Name("MissingWidth"), new PrimitiveInteger(1000));
			fd.setFontName(new Name(getBaseFont()));
			_embedded.setData(_fontFileInMemory.getFontData());
			fd.setFontFile(_embedded);
			r.Add(new RenderedObject(rc, this));
			ListHelper.addAll(r, fd.render(rc));
			return r;
		}

		/// <summary>
		/// Produces one width per code from first to last inclusive, with entry 0 of the width
		/// array belonging to the first code. For example, codes 32 to 126 give 95 entries, and
		/// code 65 reads width_array[33].
		/// </summary>
		public PrimitiveArrayExpandable makeWidthsObject() {
			var array = new PrimitiveArrayExpandable();
			var width_array = _fontFileInMemory.getWidths();
			var first_char = _fontFileInMemory.getFirstChar();
			for (var i = first_char; i <= _fontFileInMemory.getLastChar(); i++) {
				array.add(new PrimitiveInteger(width_array[i - first_char]));
			}
			return array;
		}

		public void nosubset() {
			_embedded.nosubset(_fontFileInMemory);
		}
	}
}
