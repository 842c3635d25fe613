using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ibex4.fontdatabase;
using ibex4.fonts;
using ibex4.fonts.truetype.tables;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests.rules
{
	/// <summary>the standard fonts' metrics, reading a TrueType font and writing its subset</summary>
	public class FontTests
	{
		private const string DEJAVU = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

		[Fact]
		public void HelveticaWidthsAndKerningAreTheAfmNumbers()
		{
			// Numbers from NimbusSans-Regular.afm of Debian's fonts-urw-base35 (metric-compatible
			// with Helvetica): WX H 722, e 556, l 222, o 556, space 278, W 944, r 333, d 556;
			// KPX e l -4, W o -27; eacute 556, Euro 556, germandbls 611 (outside ASCII, by WinAnsi).
			ILogicalFont helvetica = FontFactory.HELVETICA;
			string text = "Hello World";
			int width = 0;
			for (int i = 0; i < text.Length; i++)
			{
				width += helvetica.getWidthOf(text[i], 0, 1);
				if (i > 0)
				{
					// Kerning is taken for each pair in reading order; the reversed pair (o, W)
					// has none.
					width += helvetica.getKerningX(text[i - 1], text[i]);
				}
			}
			// 722+556+222+222+556+278+944+556+333+222+556 = 5167, less 4 for "el" and 27 for "Wo",
			// gives 5136.
			Assert.Equal(722 + 556 + 222 + 222 + 556 + 278 + 944 + 556 + 333 + 222 + 556 - 4 - 27, width);
			Assert.Equal(-27, helvetica.getKerningX('W', 'o'));
			Assert.Equal(0, helvetica.getKerningX('o', 'W'));
			// The third argument scales the width: 556 at size 12 is 6672.
			Assert.Equal(556 * 12, helvetica.getWidthOf('\u00E9', 0, 12));
			Assert.Equal(556, helvetica.getWidthOf('\u20AC', 0, 1));
			Assert.Equal(611, helvetica.getWidthOf('\u00DF', 0, 1));
			Assert.False(helvetica.getSupportsCodePoint('\u03B1'));
		}

		private static RenderingContext rc()
		{
			return new FODocumentImpl_PDF(new FontFinder()).getRC();
		}

		[Fact]
		public void TrueTypeFontIsReadForItsNameCmapAndWidths()
		{
			// numbers of DejaVuSans.ttf (Debian's fonts-dejavu-core), 2048 units per em:
			// cmap A -> glyph 36, alpha -> 838, Euro -> 2948; advances 1401, 1350, 1303
			FontHeader header = new TTFFileReader().LoadNameTableOnly(rc(), DEJAVU, TTFFileReader.TTC_NOT_A_COLLECTION);
			Assert.Equal("DejaVu Sans", header.fontName);

			TTFFileReader reader = new TTFFileReader();
			reader.Load(rc(), DEJAVU, TTFFileReader.TTC_NOT_A_COLLECTION);
			LogicalCompositeFont font = reader.makeUnicodeFont(rc());
			Assert.Contains("DejaVuSans", font.getBaseFont());
			LogicalCIDFontType2 cid = font.getDescendant();
			Assert.Equal(36, cid.getGlyphIndex('A'));
			Assert.Equal(838, cid.getGlyphIndex('\u03B1'));
			Assert.Equal(2948, cid.getGlyphIndex('\u20AC'));
			// A private-use code that the cmap lacks maps to glyph 0.
			Assert.Equal(0, cid.getGlyphIndex(0xE000));
			Assert.True(font.getSupportsCodePoint('\u03B1'));
			Assert.False(font.getSupportsCodePoint(0xE000));
			// Integer division gives 1/1000 em: 1401*1000/2048 = 684, and 1350 -> 659, 1303 ->
			// 636.
			Assert.Equal(1401 * 1000 / 2048, font.getWidthOf('A', 0, 1));
			Assert.Equal(1350 * 1000 / 2048, font.getWidthOf('\u03B1', 0, 1));
			Assert.Equal(1303 * 1000 / 2048, font.getWidthOf('\u20AC', 0, 1));
		}

		[Fact]
		public void SubsetIsWrittenWithItsWidthsAndReadsBackAsATrueTypeFont()
		{
			FontFinder finder = new FontFinder();
			finder.addSearchPath("/usr/share/fonts/truetype/dejavu");
			Pdf pdf = Pdf.fromFO(new FODocument(finder), Pdf.document("<fo:block font-family=\"DejaVu Sans\">AW&#x3B1;&#x20AC;</fo:block>"));
			// Six capital letters and a plus sign tag the subset.
			Assert.Matches(@"/BaseFont\s*/[A-Z]{6}\+DejaVuSans\b", pdf.raw);
			// widths of the glyphs used, in 1/1000 em
			Match w = Regex.Match(pdf.raw, @"/W\s*\[\s*0\s*\[([^\]]*)\]");
			Assert.True(w.Success);
			// The list is padded with spaces so that a width cannot match inside a longer number.
			string widths = " " + Regex.Replace(w.Groups[1].Value, @"\s+", " ") + " ";
			foreach (int expected in new[] { 684, 988, 659, 636 })
			{
				Assert.Contains(" " + expected + " ", widths);
			}
			// the text comes back through the ToUnicode map
			PdfStreams.Entry toUnicode = null;
			PdfStreams.Entry fontFile = null;
			foreach (PdfStreams.Entry e in PdfStreams.all(pdf))
			{
				string s = Encoding.Latin1.GetString(e.data);
				if (s.Contains("beginbfchar") || s.Contains("beginbfrange"))
				{
					toUnicode = e;
				}
				// Only the font file stream has /Length1 in its dictionary.
				if (e.dictionary.Contains("/Length1"))
				{
					fontFile = e;
				}
			}
			Assert.NotNull(toUnicode);
			string cmap = Encoding.Latin1.GetString(toUnicode.data);
			Assert.Contains("<03B1>", cmap.ToUpperInvariant());
			Assert.Contains("<20AC>", cmap.ToUpperInvariant());

			// the embedded subset is a TrueType font of its own: few glyphs, the same advances
			Assert.NotNull(fontFile);
			Assert.True(fontFile.data.Length < 20000);
			// (a CIDFontType2 subset holds the tables PDF needs: no cmap, name or OS/2)
			TTFileInMemory file = new TTFileInMemory();
			file.load(rc(), fontFile.data);
			file.ReadTableDirectory(0);
			foreach (string table in new[] { "head", "hhea", "hmtx", "loca", "maxp", "glyf" })
			{
				Assert.True(file.tableExists(table), table);
			}
			// Order matters: loca needs head's offset format and hmtx needs hhea's metric count,
			// which is why hhea is passed in.
			file.readHead();
			file.readMaxp();
			file.readHhea();
			file.readHmtx(file.getHorizontalHeaderTable());
			file.readLoca();
			Assert.True(file.getNumberOfGlyphs() < 20);
			// its table directory: searchRange = 16 * the largest power of 2 not above numTables, entrySelector its exponent
			int numTables = (fontFile.data[4] << 8) | fontFile.data[5];
			int searchRange = (fontFile.data[6] << 8) | fontFile.data[7];
			int entrySelector = (fontFile.data[8] << 8) | fontFile.data[9];
			int rangeShift = (fontFile.data[10] << 8) | fontFile.data[11];
			// For example, with 9 tables: searchRange is 128, entrySelector is 3, and rangeShift
			// is 144 - 128 = 16.
			Assert.Equal(16 << entrySelector, searchRange);
			Assert.True(searchRange <= numTables * 16 && numTables * 16 < searchRange * 2, "searchRange " + searchRange + " for " + numTables + " tables");
			Assert.Equal(numTables * 16 - searchRange, rangeShift);
			string found = " ";
			foreach (GlyphMetric m in file.getMetrics())
			{
				found += file.convertToPDFUnits(m.getWidth()) + " ";
			}
			foreach (int expected in new[] { 684, 988, 659, 636 })
			{
				Assert.Contains(" " + expected + " ", found);
			}
		}

		[Fact]
		public void BaseAnchorOffsetOfZeroIsNoAnchor()
		{
			// DejaVu Serif Italic has bases whose anchor offset for a mark class is 0, which is no anchor
			List<LogRecord> log = LogCapture.start();
			FontFinder finder = new FontFinder();
			finder.addSearchPath("/usr/share/fonts/truetype/dejavu");
			// The logger is shared: the level is raised to INFO so the message could be logged,
			// then put back in finally.
			Logger.getLogger().setLevel(Level.INFO);
			Pdf pdf;
			try
			{
				pdf = Pdf.fromFO(new FODocument(finder), Pdf.document("<fo:block font-family=\"DejaVu Serif\" font-style=\"italic\">Italic serif text with accents: \u00e9 \u00fc \u00f1 \u00e5.</fo:block>"));
			}
			finally
			{
				Logger.getLogger().setLevel(Level.WARNING);
			}
			// This is the font descriptor of the serif italic subset, with its italic angle before
			// the dictionary closes.
			Assert.Matches(@"/FontName /\w+\+DejaVuSerif\s[^>]*/ItalicAngle -11\b", pdf.raw);
			Assert.False(LogCapture.logged(log, Level.INFO, "did not handle mark array anchor format"));
		}

		[Fact]
		public void SymbolFontShowsGreekLettersThroughItsOwnEncoding()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block font-family=\"Helvetica, Symbol\">x = \u03b1\u03b2\u03b3</fo:block>"));
			// Alpha, beta and gamma come out as "abg" in the Symbol font's own encoding.
			Assert.Matches(@"/Symbol \d+ Tf[^\]]*\(abg\)", pdf.pageContents()[0]);

			// a character that no font has is one escape (notdef) in a standard font: the digits after it stay text
			pdf = Pdf.fromFO(Pdf.document("<fo:block font-family=\"Helvetica\">x\ue00012</fo:block>"));
			// One three-digit octal escape is followed by the digits 1 and 2 unchanged.
			Assert.Matches(@"\(x\\[0-7]{3}12\)", pdf.pageContents()[0]);
		}

		[Fact]
		public void MissingBoldItalicIsMadeBoldEachTimeItIsAsked()
		{
			// Droid Sans Fallback has only a regular face: bold italic is drawn bolder, asked as italic and again as oblique
			FontFinder finder = new FontFinder();
			finder.addSearchPath("/usr/share/fonts/truetype/droid");
			Pdf pdf = Pdf.fromFO(new FODocument(finder), Pdf.document("<fo:block font-family=\"Droid Sans Fallback\" font-weight=\"bold\" font-style=\"italic\">One</fo:block>"
				+ "<fo:block font-family=\"Droid Sans Fallback\" font-weight=\"bold\" font-style=\"oblique\">Two</fo:block>"));
			// Render mode 2 fills and strokes the glyphs, drawing them bolder, once per block.
			Assert.Equal(2, Regex.Matches(pdf.pageContents()[0], @" 2 Tr\b").Count);
		}
	}
}
