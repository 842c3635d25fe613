/*
 * Builds a PDF Type0 font dictionary with Identity-H encoding over one CIDFontType2 descendant and
 * a ToUnicode CMap. The TrueType source given to setTTFFile is stored here and on the descendant,
 * and is later passed to it for subsetting. render numbers the objects, links them by indirect
 * references, and returns the CMap, the descendant's objects and this dictionary together.
 */
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf.fonts {
	internal class CompositeFont : KernedFont, IWriteableAsPDF, IUnicodeFont {
		private CMapName _cmapname;
		private ToUnicodeCMap _toUnicodeCMap;
		private CIDFontType2 _descendant;
		public CIDFontType2 getDescendant() {
			return _descendant;
		}

		private TTFileInMemory _source;
		public CompositeFont(RenderingContext rc, LogicalCompositeFont based) : base(based) {
			_descendant = new CIDFontType2(based.getDescendant());
			_cmapname = new CMapName();
			_cmapname._supplement = 0;
			_toUnicodeCMap = new ToUnicodeCMap();
			addEntry(Names.TYPE, Names.FONT);
			addEntry(Names.SUBTYPE, Names.TYPE0);
			addEntry(Names.ENCODING, Names.IDENTITYH);
		}

		public void setTTFFile(TTFileInMemory file) {
			_source = file;
			_descendant.setTTFFile(file);
		}

		public override ExtendedList<object> render(RenderingContext rc) {
			var r = new ExtendedList<object>();
			addEntry(Names.NAME, new Name(getUniqueName()));

			var bf = _descendant.getBaseFont();
			addEntry(Names.NAME_BASEFONT, new Name(bf));

			// The descendant fills in the shared CMap name, which createContent below then writes
			// into the CMap stream.
			_descendant.updateCmapName(rc, _cmapname);
			// Numbers for this dictionary and the CMap are assigned before the IndirectReference
			// to the CMap is built, so the reference has a number to write.
			setNumberIfZero(rc.getObjectNumberer());
			_toUnicodeCMap.setNumberIfZero(rc.getObjectNumberer());
			_toUnicodeCMap.createContent(rc, _descendant.getMappings(), _cmapname);
			addEntry(Names.TOUNICODE, new IndirectReference(_toUnicodeCMap));
			var descendants = new PrimitiveArrayExpandable();
			descendants.add(new IndirectReference(_descendant));
			addEntry(Names.DESCENDANTFONTS, descendants);
			r.Add(new RenderedObject(rc, _toUnicodeCMap));
			ListHelper.addAll(r, _descendant.render(rc));
			// Do Self Last !
			r.Add(new RenderedObject(rc, this));
			return r;
		}

		public override string getBaseFont() {
			return _descendant.getBaseFont();
		}

		public int translate(Letter letter) {
			return _descendant.translate(letter);
		}

		/// <summary>
		/// Passes the file stored by setTTFFile, so that call must come first or the descendant
		/// receives null.
		/// </summary>
		public void subset(ObjectNumberer on) {
			_descendant.subset(on, _source);
		}

		public TTFileInMemory getSource() {
			return _source;
		}
	}
}
