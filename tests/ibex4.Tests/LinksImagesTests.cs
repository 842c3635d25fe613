/*
 * Builds XSL-FO documents as strings, runs them through FODocument, and reads the resulting PDF
 * back with the Pdf helper. It checks links, outlines, page-number citations, the index, images,
 * SVG backgrounds, PDF/A and PDF/X output intents, attachments, catalog and Info entries, and
 * encryption. xUnit creates one instance per test and calls Dispose after it, so every folder made
 * by dir() sits under an instance-wide temp folder that Dispose deletes as a whole. root() and
 * sequence() build the FO skeleton with an A4 page master named "p", and most checks find PDF
 * objects by regular expressions over the raw file. The encryption tests rebuild the file key with
 * MD5 and RC4 to prove that the stored /O and /U entries accept the given passwords and reject an
 * empty one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests
{
	/// <summary>
	/// The main job for what ties a document together and what it embeds: links, bookmarks,
	/// page-number citations, index, images, SVG, PDF/A and PDF/X, attachments and encryption.
	/// </summary>
	public class LinksImagesTests : IDisposable
	{
		/// <summary>
		/// Namespace declarations pasted into the fo:root start tag; IBEX binds the prefix used by
		/// the ibex: extension elements in the tests.
		/// </summary>
		private const string FO = "xmlns:fo=\"http://www.w3.org/1999/XSL/Format\"";
		private const string IBEX = "xmlns:ibex=\"http://www.xmlpdf.com/2003/ibex/Format\"";

		/// <summary>
		/// A new Guid per instance keeps folders apart when tests run in parallel; this is the root
		/// that Dispose removes.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "ibex-links-images-" + Guid.NewGuid().ToString("N"));

		/// <summary>a new folder for the test's files, removed after the test</summary>
		private string dir()
		{
			// Each call gives a fresh subfolder, so files from two calls in one test cannot
			// overwrite each other.
			string d = Path.Combine(_folder, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d;
		}

		public void Dispose()
		{
			// Needed because a test that never calls dir() leaves the folder uncreated, and
			// deleting a missing folder would throw.
			if (Directory.Exists(_folder))
			{
				Directory.Delete(_folder, true);
			}
		}

		/// <summary>writes a 12x8 image, red at the top and blue below, in the given format</summary>
		private static string image(string folder, string name, ImageFormat format, bool halfTransparent = false)
		{
			string path = Path.Combine(folder, name);
			// The alpha channel is requested only for the half-transparent case; otherwise a
			// 24-bit bitmap keeps the saved file free of alpha.
			using (Bitmap b = new Bitmap(12, 8, halfTransparent ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(b))
				{
					// Alpha 128 makes every pixel half transparent, and 255 makes it opaque; the
					// blue fill covers the whole bitmap first.
					g.Clear(Color.FromArgb(halfTransparent ? 128 : 255, Color.Blue));
					using (Brush red = new SolidBrush(Color.FromArgb(halfTransparent ? 128 : 255, Color.Red)))
					{
						// The red rectangle covers rows 0 to 3 of the 8, so the top half is red
						// and the bottom half keeps the blue.
						g.FillRectangle(red, 0, 0, 12, 4);
					}
				}
				// The caller's format decides the encoder, so a JPEG request gives a lossy file
				// and a PNG request gives a lossless one.
				b.Save(path, format);
			}
			return path;
		}

		private static string root(string content, string before = "")
		{
			// The "before" text goes ahead of the layout-master-set, which is where the tests put
			// ibex:pdfa, ibex:pdfx, ibex:properties, ibex:security and similar declarations. The
			// page is 210 by 297 mm with 20 mm margins.
			return "<?xml version=\"1.0\"?><fo:root " + FO + " " + IBEX + ">" + before
				+ "<fo:layout-master-set><fo:simple-page-master master-name=\"p\" page-width=\"210mm\" page-height=\"297mm\" margin=\"20mm\">"
				+ "<fo:region-body/></fo:simple-page-master></fo:layout-master-set>" + content + "</fo:root>";
		}

		private static string sequence(string flow, string attributes = "")
		{
			// Extra attributes such as initial-page-number are spliced into the page-sequence
			// start tag, and the flow always targets xsl-region-body.
			return "<fo:page-sequence master-reference=\"p\" " + attributes + "><fo:flow flow-name=\"xsl-region-body\">" + flow + "</fo:flow></fo:page-sequence>";
		}

		/// <summary>the image XObjects of the file that are not soft masks</summary>
		private static List<string> images(Pdf pdf)
		{
			List<string> result = new List<string>();
			// Multiline mode anchors each "N 0 obj" header at a line start, so only generation-0
			// objects are visited.
			foreach (Match m in Regex.Matches(pdf.raw, @"(?m)^(\d+) 0 obj"))
			{
				string d = pdf.obj(int.Parse(m.Groups[1].Value));
				// Soft masks are told apart by their DeviceGray colour space, so any grayscale
				// image would be left out of the list as well.
				if (Regex.IsMatch(d, @"/Subtype\s*/Image") && !Regex.IsMatch(d, @"/ColorSpace\s*/DeviceGray") )
				{
					result.Add(d);
				}
			}
			return result;
		}

		private static string utf16Hex(string s)
		{
			// The result starts with the FEFF byte order mark and adds each UTF-16 code unit as
			// four upper-case hex digits; for example "Ab" gives FEFF00410062.
			StringBuilder sb = new StringBuilder("FEFF");
			foreach (char c in s)
			{
				sb.Append(((int)c).ToString("X4"));
			}
			return sb.ToString();
		}

		[Fact]
		public void LinkBookmarkForwardCitationAndImageComeOutInThePdf()
		{
			string folder = dir();
			image(folder, "pic.png", ImageFormat.Png);
			string fo = root(
				"<fo:bookmark-tree><fo:bookmark internal-destination=\"ch2\"><fo:bookmark-title>Chapter Two</fo:bookmark-title></fo:bookmark></fo:bookmark-tree>"
				+ sequence("<fo:block><fo:basic-link internal-destination=\"ch2\">Go there</fo:basic-link>, see page <fo:page-number-citation ref-id=\"ch2\"/>.</fo:block>"
				+ "<fo:block><fo:external-graphic src=\"url(pic.png)\"/></fo:block>"
				+ "<fo:block break-before=\"page\" id=\"ch2\">Chapter two</fo:block>"));
			File.WriteAllText(Path.Combine(folder, "in.fo"), fo);
			// The FO is written to disk rather than passed as a string because the relative src
			// url(pic.png) has to resolve beside the input file.
			new FODocument().generate(Path.Combine(folder, "in.fo"), Path.Combine(folder, "out.pdf"));
			Pdf pdf = new Pdf(File.ReadAllBytes(Path.Combine(folder, "out.pdf")));

			List<int> pages = pdf.pageObjects();
			// The break-before on ch2 forces a second page, so the link and image are on page 1
			// and the target is on page 2.
			Assert.Equal(2, pages.Count);
			string page1 = pdf.obj(pages[0]);

			// the link annotation on page 1 goes to the named destination ch2, which is on page 2
			string annots = pdf.obj(Pdf.reference(page1, "/Annots"));
			// The first reference inside the page's /Annots array is taken as the link annotation.
			int link = int.Parse(Regex.Match(annots, @"\[\s*(\d+) 0 R").Groups[1].Value);
			Assert.Matches(@"/Subtype\s*/Link", pdf.obj(link));
			Assert.Contains("/Dest (ch2)", pdf.obj(link));
			// The named destination is looked up as the string (ch2) followed by an object
			// reference, and that object's /D array must point at the second page with an /XYZ
			// view.
			int destination = int.Parse(Regex.Match(pdf.raw, @"\(ch2\)\s*(\d+) 0 R").Groups[1].Value);
			Assert.Matches(@"/D\s*\[\s*" + pages[1] + @" 0 R\s*/XYZ", pdf.obj(destination));

			// the outline has the bookmark, going to ch2
			string catalog = pdf.obj(int.Parse(Regex.Match(pdf.raw, @"/Root\s+(\d+) 0 R").Groups[1].Value));
			// The chain is catalog, then /Outlines, then /First, which gives the first top-level
			// bookmark.
			string first = pdf.obj(Pdf.reference(pdf.obj(Pdf.reference(catalog, "/Outlines")), "/First"));
			Assert.Contains("/Title <" + utf16Hex("Chapter Two") + ">", first);
			Assert.Contains("/Dest (ch2)", first);

			// the forward citation was resolved to page 2
			Assert.Contains("see page 2", pdf.text());

			// the image, found beside the FO file, is an image XObject drawn on page 1
			Assert.Single(images(pdf));
			// The page dictionary maps a resource name starting with "im" to an object, and the
			// content stream of page 1 must paint that same name with Do.
			Match xobject = Regex.Match(page1, @"/(im\w+)\s+(\d+) 0 R");
			Assert.Matches(@"/Subtype\s*/Image", pdf.obj(int.Parse(xobject.Groups[2].Value)));
			Assert.Contains("/" + xobject.Groups[1].Value + " Do", pdf.pageContents()[0]);
		}

		[Fact]
		public void APngWithoutResolutionHasOneSizeWhetherStoredAsJpegOrNot()
		{
			string fo = Pdf.document("<fo:block><fo:external-graphic src=\"url(" + image(dir(), "plain.png", ImageFormat.Png) + ")\"/></fo:block>");
			string[] sizes = new string[2];
			for (int i = 0; i < 2; i++)
			{
				FODocument doc = new FODocument();
				// On the first pass the PNG is converted to JPEG, so the stream must use
				// DCTDecode; on the second pass it stays FlateDecode.
				doc.Settings.ConvertPNGToJPEG = i == 0;
				Pdf pdf = Pdf.fromFO(doc, fo);
				Assert.Matches(i == 0 ? @"/Filter\s*/DCTDecode" : @"/Filter\s*/FlateDecode", Assert.Single(images(pdf)));
				// The capture is the scale part "a 0 0 d" of the cm matrix just before the image's
				// Do, which is the drawn width and height.
				sizes[i] = Regex.Match(pdf.pageContents()[0], @"q ([\d.]+ 0 0 [\d.]+) [\d.]+ [\d.]+ cm\s*/\w+ Do").Groups[1].Value;
			}
			// Without this check, two failed matches would both be empty strings and the equality
			// below would pass.
			Assert.NotEqual("", sizes[0]);
			Assert.Equal(sizes[0], sizes[1]);
		}

		[Fact]
		public void AnSvgBackgroundLiesInsideItsArea()
		{
			string file = Path.Combine(dir(), "back.svg");
			File.WriteAllText(file, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"60\"><rect width=\"100\" height=\"60\" fill=\"green\"/></svg>");
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block-container height=\"5cm\" background-image=\"url(" + file + ")\" background-repeat=\"no-repeat\"><fo:block>text</fo:block></fo:block-container>"));
			// the area's top is the page height less the margin, 841.836 - 56.693; the 75 by 45 point image hangs below it
			Match place = Regex.Match(pdf.pageContents()[0], @"1 0 0 1 ([\d.]+) ([\d.]+) cm\s*/\w+ Do");
			Assert.True(place.Success);
			// The 100 by 60 SVG is drawn at 75 by 45 points. Its top is at 841.836 − 56.693 =
			// 785.143, so its bottom edge is 740.14; a precision of 0 compares the two values
			// rounded to whole points.
			Assert.Equal(785.14 - 45, double.Parse(place.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), 0);
		}

		[Fact]
		public void BookmarksCarryStateColourAndStyle()
		{
			Pdf pdf = Pdf.fromFO(root(
				"<fo:bookmark-tree>"
				+ "<fo:bookmark internal-destination=\"a\" starting-state=\"show\" color=\"red\" font-weight=\"bold\"><fo:bookmark-title>Open</fo:bookmark-title>"
				+ "<fo:bookmark internal-destination=\"b\"><fo:bookmark-title>Child</fo:bookmark-title></fo:bookmark></fo:bookmark>"
				+ "<fo:bookmark internal-destination=\"b\" starting-state=\"hide\" font-style=\"italic\"><fo:bookmark-title>Closed</fo:bookmark-title>"
				+ "<fo:bookmark internal-destination=\"a\"><fo:bookmark-title>Child</fo:bookmark-title></fo:bookmark></fo:bookmark>"
				+ "</fo:bookmark-tree>"
				+ sequence("<fo:block id=\"a\">A</fo:block><fo:block id=\"b\" break-before=\"page\">B</fo:block>")));
			// The regular expression takes the outline dictionary that contains each title. "Open"
			// has one visible child, so /Count is 1; "Closed" hides its child, so /Count is −1.
			string open = Regex.Match(pdf.raw, @"<<[^>]*/Title <" + utf16Hex("Open") + @">[^>]*>>").Value;
			string closed = Regex.Match(pdf.raw, @"<<[^>]*/Title <" + utf16Hex("Closed") + @">[^>]*>>").Value;
			Assert.Contains("/Count 1", open);
			// The /F style flags are 2 for font-weight bold and 1 for font-style italic; red
			// becomes the /C array [1 0 0], and an item with no colour gets no /C.
			Assert.Contains("/F 2", open);
			Assert.Matches(@"/C \[1 0 0\]", open);
			Assert.Contains("/Count -1", closed);
			Assert.Contains("/F 1", closed);
			Assert.DoesNotContain("/C ", closed);
		}

		[Fact]
		public void BookmarkTitleOfIdeographsHasNoLineBreakMarks()
		{
			Pdf pdf = Pdf.fromFO(root(
				"<fo:bookmark-tree><fo:bookmark internal-destination=\"a\"><fo:bookmark-title>\u7b2c\u4e00\u7ae0 one</fo:bookmark-title></fo:bookmark></fo:bookmark-tree>"
				+ sequence("<fo:block id=\"a\">A</fo:block>")));
			// The title must be exactly the UTF-16 form of the source text, with no characters
			// added at the points where ideographs would allow a line break.
			Assert.Contains("/Title <" + utf16Hex("\u7b2c\u4e00\u7ae0 one") + ">", pdf.raw);
		}

		[Fact]
		public void CitationsTakeTheFormatAndFolioOfTheCitedPageSequence()
		{
			// The first sequence numbers its pages in roman with the folio prefix "A-", and the
			// second restarts at 1 in arabic. The citation of f2, on page 2 of the first sequence,
			// must therefore read "A-ii", and the last page of b reads "1".
			Pdf pdf = Pdf.fromFO(root(
				"<fo:page-sequence master-reference=\"p\" format=\"i\"><fo:folio-prefix>A-</fo:folio-prefix><fo:flow flow-name=\"xsl-region-body\">"
				+ "<fo:block>Front page <fo:page-number/> of <fo:page-number-citation-last ref-id=\"b\"/></fo:block>"
				+ "<fo:block id=\"f2\" break-before=\"page\">Second front page</fo:block></fo:flow></fo:page-sequence>"
				+ sequence("<fo:block id=\"b\">Body cites <fo:page-number-citation ref-id=\"f2\"/> and <fo:page-number-citation-last ref-id=\"b\"/>.</fo:block>",
					"initial-page-number=\"1\"")));
			Assert.Contains("Body cites A-ii and 1", pdf.text());
			// a page number on a line that waits for a later page keeps its own sequence's format
			Assert.Contains("Front page A-i of 1", pdf.text());

			// a waiting line drawn in two layers restores the graphics state it saved once
			pdf = Pdf.fromFO(Pdf.document("<fo:block>Page <fo:inline z-index=\"1\" background-color=\"yellow\">one</fo:inline> of "
				+ "<fo:page-number-citation-last ref-id=\"e\"/></fo:block><fo:block id=\"e\" break-before=\"page\">end</fo:block>"));
			// A line waiting for a later page number is written as a Form XObject, so the first
			// stream whose dictionary has /Subtype /Form is that line.
			rules.PdfStreams.Entry line = rules.PdfStreams.all(pdf).Find(e => e.dictionary.Contains("/Subtype /Form"));
			string content = Encoding.Latin1.GetString(line.data);
			// The lookarounds skip q and Q that are part of a word, a name such as /Q, or a string
			// such as (Q, so only the save and restore operators are counted and must pair up.
			Assert.Equal(Regex.Matches(content, @"(?<![\w/(])q(?!\w)").Count, Regex.Matches(content, @"(?<![\w/(])Q(?!\w)").Count);
		}

		[Fact]
		public void ATableOfContentsLineWithAForwardCitationKeepsItsAlignmentAndLink()
		{
			Pdf pdf = Pdf.fromFO(root(sequence(
				"<fo:block text-align-last=\"justify\"><fo:basic-link internal-destination=\"c\">Chapter<fo:leader leader-pattern=\"dots\"/><fo:page-number-citation ref-id=\"c\"/></fo:basic-link></fo:block>"
				+ "<fo:block id=\"c\" break-before=\"page\">Chapter</fo:block>")));
			// The dotted leader must stretch to at least 40 dots between the title and the
			// resolved page number 2.
			Assert.Matches(@"Chapter ?\.{40,} ?2", pdf.text());
			string page1 = pdf.obj(pdf.pageObjects()[0]);
			string link = pdf.obj(int.Parse(Regex.Match(pdf.obj(Pdf.reference(page1, "/Annots")), @"(\d+) 0 R").Groups[1].Value));
			Assert.Contains("/Dest (c)", link);
			float right = float.Parse(Regex.Match(link, @"/Rect\s*\[\s*[\d.]+\s+[\d.]+\s+([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
			// The third number of /Rect is the right edge, so a value over 400 points shows that
			// the link spans the justified line and not only the word "Chapter".
			Assert.True(right > 400, "the link covers the line: " + link);
		}

		[Fact]
		public void IndexListsPagesRangesAndTheirSeparators()
		{
			string pages = "<fo:block index-key=\"apple\">Apple</fo:block>"
				+ "<fo:block break-before=\"page\">Range begins<fo:index-range-begin id=\"r\" index-key=\"cherry\"/> here</fo:block>"
				+ "<fo:block break-before=\"page\" index-key=\"apple\">Apple</fo:block>"
				+ "<fo:block break-before=\"page\">Range ends<fo:index-range-end ref-id=\"r\"/> here</fo:block>";
			string index = "<fo:block>Apple: <fo:index-page-citation-list><fo:index-page-citation-list-separator>; </fo:index-page-citation-list-separator>"
				+ "<fo:index-key-reference ref-index-key=\"apple\"><fo:index-page-number-prefix>[</fo:index-page-number-prefix>"
				+ "<fo:index-page-number-suffix>]</fo:index-page-number-suffix></fo:index-key-reference></fo:index-page-citation-list></fo:block>"
				+ "<fo:block>Cherry: <fo:index-page-citation-list><fo:index-page-citation-range-separator> to </fo:index-page-citation-range-separator>"
				+ "<fo:index-key-reference ref-index-key=\"cherry\"/></fo:index-page-citation-list></fo:block>";
			Pdf pdf = Pdf.fromFO(root(sequence(pages) + sequence(index)));
			// Page 5 holds the index, which is pageContents()[4].
			string text = Pdf.textOf(pdf.pageContents()[4]);
			// Each apple page is wrapped in the prefix "[" and suffix "]" and joined with "; ".
			// The cherry range is written as its first and last page joined by " to ".
			Assert.Contains("Apple: [1]; [3]", text);
			Assert.Contains("Cherry: 2 to 4", text);
		}

		[Fact]
		public void LinksToTargetsAndUrisWithBordersWhenAsked()
		{
			string fo = Pdf.document("<fo:block><fo:basic-link internal-destination=\"t\">inside</fo:basic-link> "
				+ "<fo:basic-link external-destination=\"url('http://example.com/a')\">outside</fo:basic-link></fo:block><fo:block id=\"t\">target</fo:block>");
			Pdf plain = Pdf.fromFO(fo);
			// By default the link has a border array of [0 0 0]. The external destination becomes
			// a /URI action carrying the URL inside url('...').
			Assert.Matches(@"/Border \[0 0 0\]\s*/Dest \(t\)", plain.raw);
			Assert.Matches(@"/S /URI\s*/URI \(http://example.com/a\)", plain.raw);

			FODocument doc = new FODocument();
			doc.Settings.LinkShowBorders = true;
			// Turning on LinkShowBorders changes only the /Border array of the same annotation.
			Assert.Matches(@"/Border \[255 1 1\]\s*/Dest \(t\)", Pdf.fromFO(doc, fo).raw);
		}

		[Fact]
		public void AMissingImageIsReportedAndTheDocumentStillComesOut()
		{
			// Capture starts before generation so that the warning raised while loading the image
			// is recorded.
			List<ibex4.logging.LogRecord> log = LogCapture.start();
			string missing = Path.Combine(dir(), "missing-picture.png");
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block>before <fo:external-graphic src=\"url(" + missing + ")\"/> after</fo:block>"));
			Assert.Equal(1, pdf.pageCount());
			// The missing image is dropped without stopping the run; the text on either side
			// survives, with a single space between the two words.
			Assert.Contains("before after", pdf.text());
			Assert.True(LogCapture.logged(log, ibex4.logging.Level.WARNING, "Could not load image '" + missing + "'"));
		}

		[Fact]
		public void PdfaDeclarationWritesItsOutputIntentAndMetadata()
		{
			Pdf pdf = Pdf.fromFO(root(sequence("<fo:block>archived</fo:block>"),
				"<ibex:pdfa output-condition=\"sRGB display\" output-condition-identifier=\"sRGB\"><x:xmpmeta xmlns:x=\"adobe:ns:meta/\">"
				+ "<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"><rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">"
				+ "<pdfaid:part>1</pdfaid:part><pdfaid:conformance>B</pdfaid:conformance></rdf:Description></rdf:RDF></x:xmpmeta></ibex:pdfa>"
				+ "<ibex:properties title=\"Archive\" author=\"Jane\" subject=\"Records\" keywords=\"a, b\"/>"));
			// The alternation accepts /S /GTS_PDFA1 either before or after /OutputCondition inside
			// the same array, since the order of keys in a dictionary is not fixed.
			Assert.Matches(@"/S /GTS_PDFA1[^\]]*/OutputCondition \(sRGB display\)|/OutputCondition \(sRGB display\)[^\]]*/S /GTS_PDFA1", pdf.raw);
			Assert.Contains("/OutputConditionIdentifier (sRGB)", pdf.raw);
			string catalog = pdf.obj(int.Parse(Regex.Match(pdf.raw, @"/Root\s+(\d+) 0 R").Groups[1].Value));
			// The XMP given inside ibex:pdfa must reach the metadata stream that the catalog
			// points to.
			string xmp = pdf.stream(Pdf.reference(catalog, "/Metadata"));
			Assert.Contains("<pdfaid:part>1</pdfaid:part>", xmp);
			string info = pdf.obj(int.Parse(Regex.Match(pdf.raw, @"/Info\s+(\d+) 0 R").Groups[1].Value));
			// Info strings are written as UTF-16 hex with a byte order mark, the same form
			// utf16Hex builds.
			Assert.Contains("/Author <" + utf16Hex("Jane") + ">", info);
			Assert.Contains("/Keywords <" + utf16Hex("a, b") + ">", info);
		}

		[Fact]
		public void PdfxColourImagesReferToAnIccProfile()
		{
			string folder = dir();
			string jpeg = image(folder, "photo.jpg", ImageFormat.Jpeg);
			string profile = Path.Combine(folder, "press.icc");
			// The profile file is only four bytes long; the check below expects an ICC stream
			// longer than 100, so the stream written is not a copy of this file.
			File.WriteAllBytes(profile, new byte[] { 0, 0, 1, 0 });
			Pdf pdf = Pdf.fromFO(root(sequence("<fo:block><fo:external-graphic src=\"url(" + jpeg + ")\"/></fo:block>"),
				"<ibex:pdfx color-profile-file-name=\"" + profile + "\"/>"));
			Assert.Contains("/S /GTS_PDFX", pdf.raw);
			// The single colour image must use an /ICCBased colour space whose stream has /N 3,
			// meaning three components.
			string space = Regex.Match(Assert.Single(images(pdf)), @"/ColorSpace\s*\[\s*/ICCBased\s+(\d+) 0 R").Groups[1].Value;
			Assert.Matches(@"/N 3", pdf.obj(int.Parse(space)));
			Assert.True(pdf.stream(int.Parse(space)).Length > 100);
		}

		[Fact]
		public void AttachmentsAreEmbeddedWithTheirContent()
		{
			string note = Path.Combine(dir(), "note.txt");
			File.WriteAllText(note, "hello attachment");
			Pdf pdf = Pdf.fromFO(root(sequence("<fo:block>attached</fo:block>"),
				"<ibex:attachments><ibex:attachment src=\"" + note + "\" name=\"note.txt\" description=\"A note\"/></ibex:attachments>"));
			// The /EF dictionary's /F entry points to the embedded file stream, whose content must
			// equal the text that was written.
			Match spec = Regex.Match(pdf.raw, @"/EF\s*<<\s*/F\s+(\d+) 0 R");
			Assert.Equal("hello attachment", pdf.stream(int.Parse(spec.Groups[1].Value)));
			Assert.Contains("/UF (note.txt)", pdf.raw);
		}

		[Fact]
		public void ViewerPreferencesScriptAndCustomPropertiesReachTheCatalogAndInfo()
		{
			Pdf pdf = Pdf.fromFO(root(sequence("<fo:block>declared</fo:block>"),
				"<ibex:properties title=\"Declared\"><ibex:custom name=\"Department\" value=\"Finance\"/></ibex:properties>"
				+ "<ibex:viewer-preferences hide-toolbar=\"true\" display-doc-title=\"true\"/>"
				+ "<ibex:script>app.alert('hello');</ibex:script>"));
			string catalog = pdf.obj(int.Parse(Regex.Match(pdf.raw, @"/Root\s+(\d+) 0 R").Groups[1].Value));
			string preferences = pdf.obj(Pdf.reference(catalog, "/ViewerPreferences"));
			Assert.Contains("/HideToolbar true", preferences);
			Assert.Contains("/DisplayDocTitle true", preferences);
			// Only the preferences set in the FO may appear, so /FitWindow, which was not
			// requested, must be absent.
			Assert.DoesNotContain("/FitWindow", preferences);
			string action = pdf.obj(Pdf.reference(catalog, "/OpenAction"));
			Assert.Contains("/S /JavaScript", action);
			// Parentheses inside a PDF literal string are escaped with a backslash, so
			// app.alert('hello'); is stored as app.alert\('hello'\);.
			Assert.Contains("/JS (app.alert\\('hello'\\);)", action);
			string info = pdf.obj(int.Parse(Regex.Match(pdf.raw, @"/Info\s+(\d+) 0 R").Groups[1].Value));
			Assert.Contains("/Title <" + utf16Hex("Declared") + ">", info);
			// A custom property becomes its own key in the Info dictionary, with a UTF-16 hex
			// value.
			Assert.Contains("/Department <" + utf16Hex("Finance") + ">", info);
		}

		/// <summary>
		/// Thirty-two bytes that padded() appends after a password. opensAsUser encrypts the same
		/// bytes with the file key and compares the result with /U.
		/// </summary>
		private static readonly byte[] PADDING = {
			0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
			0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A };

		/// <summary>
		/// RC4 is symmetric, so the same function both encrypts and decrypts. It runs the key
		/// schedule over a 256-byte state, then XORs each data byte with the next keystream byte.
		/// </summary>
		private static byte[] rc4(byte[] key, byte[] data)
		{
			byte[] s = new byte[256];
			for (int i = 0; i < 256; i++)
			{
				s[i] = (byte)i;
			}
			for (int i = 0, j = 0; i < 256; i++)
			{
				// Key bytes are reused cyclically through i % key.Length, so a 5-byte or 10-byte
				// key fills all 256 steps.
				j = (j + s[i] + key[i % key.Length]) & 255;
				(s[i], s[j]) = (s[j], s[i]);
			}
			byte[] result = new byte[data.Length];
			for (int n = 0, i = 0, j = 0; n < data.Length; n++)
			{
				i = (i + 1) & 255;
				j = (j + s[i]) & 255;
				(s[i], s[j]) = (s[j], s[i]);
				result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
			}
			return result;
		}

		private static byte[] hex(string h)
		{
			// Whitespace is removed first because PDF hex strings may contain it; an odd number of
			// digits makes FromHexString throw a FormatException.
			return Convert.FromHexString(Regex.Replace(h, @"\s", ""));
		}

		private static byte[] padded(string password)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(password);
			byte[] result = new byte[32];
			Array.Copy(bytes, result, bytes.Length);
			// The password bytes are followed by the first 32 − n bytes of PADDING; for "user1"
			// that is 5 bytes plus 27. A password longer than 32 ASCII bytes makes Array.Copy
			// throw.
			Array.Copy(PADDING, 0, result, bytes.Length, 32 - bytes.Length);
			return result;
		}

		/// <summary>the 40 bit file key from a padded user password, O, P and the first file identifier (PDF 1.4, algorithm 3.2)</summary>
		private static byte[] fileKey(Pdf pdf, string encrypt, byte[] paddedPassword)
		{
			// The MD5 input is, in order, the padded password (32 bytes), the /O bytes, /P as a
			// 4-byte int and the first /ID string.
			MemoryStream input = new MemoryStream();
			input.Write(paddedPassword, 0, 32);
			byte[] o = hex(Regex.Match(encrypt, @"/O\s*<([0-9A-Fa-f]+)>").Groups[1].Value);
			input.Write(o, 0, o.Length);
			// BitConverter writes the int in the machine's byte order, which puts the low byte
			// first on little-endian hardware. /P is usually negative because the high permission
			// bits are set.
			input.Write(BitConverter.GetBytes(int.Parse(Regex.Match(encrypt, @"/P (-?\d+)").Groups[1].Value)), 0, 4);
			byte[] id = hex(Regex.Match(pdf.raw, @"/ID\s*\[\s*<([0-9A-Fa-f]+)>").Groups[1].Value);
			input.Write(id, 0, id.Length);
			byte[] key = new byte[5];
			// Only the first 5 bytes of the 16-byte MD5 hash are kept, which gives the 40-bit key
			// used with /R 2.
			Array.Copy(MD5.HashData(input.ToArray()), key, 5);
			return key;
		}

		/// <summary>a reader accepts a user password where U is the padding encrypted with its key (algorithm 3.4)</summary>
		private static bool opensAsUser(Pdf pdf, string encrypt, byte[] paddedPassword)
		{
			byte[] u = hex(Regex.Match(encrypt, @"/U\s*<([0-9A-Fa-f]+)>").Groups[1].Value);
			// Arrays compare by reference with Equals, so a structural comparer is needed to check
			// the bytes of /U against RC4(key, PADDING).
			return ((System.Collections.IStructuralEquatable)u).Equals(rc4(fileKey(pdf, encrypt, paddedPassword), PADDING), System.Collections.StructuralComparisons.StructuralEqualityComparer);
		}

		/// <summary>a reader accepts an owner password where O, decrypted with its key, is a user password it accepts (algorithm 3.7)</summary>
		private static bool opensAsOwner(Pdf pdf, string encrypt, string password)
		{
			byte[] key = new byte[5];
			// The owner key is the first 5 bytes of the MD5 of the padded owner password.
			// Decrypting /O with it gives back a padded user password, which is then tested like a
			// user password.
			Array.Copy(MD5.HashData(padded(password)), key, 5);
			byte[] o = hex(Regex.Match(encrypt, @"/O\s*<([0-9A-Fa-f]+)>").Groups[1].Value);
			return opensAsUser(pdf, encrypt, rc4(key, o));
		}

		private static string encryptDictionary(Pdf pdf)
		{
			Match m = Regex.Match(pdf.raw, @"/Encrypt\s+(\d+) 0 R");
			// The assertion fails with a readable message if the trailer names no /Encrypt object.
			Assert.True(m.Success, "the file has an /Encrypt dictionary");
			return pdf.obj(int.Parse(m.Groups[1].Value));
		}

		[Fact]
		public void SecurityEncryptsWithRc4SoThatTheUserPasswordOpensIt()
		{
			Pdf pdf = Pdf.fromFO(root(sequence("<fo:block>Secret words</fo:block>"),
				"<ibex:security user-password=\"user1\" owner-password=\"owner1\" deny-print=\"true\"/>"));
			// The content stream is encrypted, so text extraction cannot find the plain words.
			Assert.DoesNotContain("Secret words", pdf.text());
			string encrypt = encryptDictionary(pdf);
			Assert.Contains("/Filter /Standard", encrypt);
			Assert.Matches(@"/R 2\b", encrypt);
			Assert.Matches(@"/V 1\b", encrypt);
			Assert.True(opensAsUser(pdf, encrypt, padded("user1")));
			Assert.True(opensAsOwner(pdf, encrypt, "owner1"));
			// A wrong password, here the empty one, gives a different key, so RC4 of the padding
			// does not match /U.
			Assert.False(opensAsUser(pdf, encrypt, padded("")));

			// the page content decrypts, with the object's key, to the text
			byte[] key = fileKey(pdf, encrypt, padded("user1"));
			int contents = Pdf.reference(pdf.obj(pdf.pageObjects()[0]), "/Contents");
			byte[] objectKey = new byte[10];
			// The object key is the MD5 of the file key followed by the low three bytes of the
			// object number and two zero bytes for generation 0, truncated to 5 + 5 = 10 bytes.
			// For object 7 the added bytes are 07 00 00 00 00.
			Array.Copy(MD5.HashData(new byte[] { key[0], key[1], key[2], key[3], key[4], (byte)contents, (byte)(contents >> 8), (byte)(contents >> 16), 0, 0 }), objectKey, 10);
			// The stream is decrypted first and inflated after, because compression was applied
			// before encryption.
			string content = Encoding.Latin1.GetString(Pdf.inflate(rc4(objectKey, pdf.rawStream(contents))));
			Assert.Contains("Secret words", Pdf.textOf(content));
		}

		[Fact]
		public void AUserPasswordAloneProtectsTheDocument()
		{
			Pdf pdf = Pdf.fromFO(root(sequence("<fo:block>Secret words</fo:block>"), "<ibex:security user-password=\"secret\"/>"));
			string encrypt = encryptDictionary(pdf);
			Assert.True(opensAsUser(pdf, encrypt, padded("secret")));
			// With no owner password given, the owner key is derived from the user password, so
			// "secret" also opens the file as owner.
			Assert.True(opensAsOwner(pdf, encrypt, "secret"));
			// no password opens it, neither as user nor as owner
			Assert.False(opensAsUser(pdf, encrypt, padded("")));
			Assert.False(opensAsOwner(pdf, encrypt, ""));
		}
	}
}
