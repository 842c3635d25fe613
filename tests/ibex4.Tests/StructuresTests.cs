/*
 * Lays out FO documents that hold tables, lists, footnotes, floats, markers and turned containers,
 * then checks where their text lands by parsing the page content streams. The helpers runs, find
 * and pageOf turn each text object into a Run. Its position is the cm translation plus the Tm
 * offset before the text, so tests compare baselines and left edges in points against values built
 * from BodyLeft, BodyBottom and Mm. Most tests go through Pdf.fromFO. One writes its FO and PDF
 * into a temporary folder itself and removes that folder in a finally block. Page numbers returned
 * by pageOf count from 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests
{
	/// <summary>
	/// The main job on the structures an FO document holds: tables, lists, footnotes,
	/// floats and markers, read back from the PDF (text and where it is placed).
	/// Pages are A4 with 20mm margins: the body runs from x=56.69 to 538.58 and from
	/// y=785.2 down to 56.69 in PDF points.
	/// </summary>
	public class StructuresTests
	{
		/// <summary>
		/// The 20mm margin in points, 20 * 72 / 25.4 = 56.69. Any line that starts at the body's
		/// left edge has this x.
		/// </summary>
		private const double BodyLeft = 56.69;
		/// <summary>
		/// Same 20mm margin, used as the lowest y of the body. Footnotes and table footers are
		/// checked against it.
		/// </summary>
		private const double BodyBottom = 56.69;
		/// <summary>
		/// Points per millimetre, about 2.835, so 15 * Mm is 42.52pt. FO lengths given in mm are
		/// turned into PDF units with it.
		/// </summary>
		private const double Mm = 72 / 25.4;

		/// <summary>a piece of text shown on a page, with the place of its baseline start</summary>
		private class Run
		{
			/// <summary>
			/// x and y are page coordinates with y growing upward. Each is the sum of the cm
			/// translation and the Tm offset that come before the text.
			/// </summary>
			public double x;
			public double y;
			/// <summary>
			/// Decoded by Pdf.textOf from the operands found between Tm and the TJ or Tj operator.
			/// </summary>
			public string text;
		}

		/// <summary>the text runs of a page content stream: each is moved to by cm, then Tm</summary>
		private static List<Run> runs(string content)
		{
			List<Run> result = new List<Run>();
			// Matches a cm translation with identity scale, then BT, then the first identity-scale
			// Tm inside that same text object; the tempered token stops the match from crossing
			// into another BT. Group 5 is everything up to the next TJ or Tj. A cm that rotates,
			// such as "0 1 -1 0", does not match, so turned text is read with separate patterns in
			// the tests. Singleline lets the dots cross line breaks in the stream.
			foreach (Match m in Regex.Matches(content,
				@"1 0 0 1 (-?[\d.]+) (-?[\d.]+) cm\s+BT(?:(?!\bBT\b).)*?1 0 0 1 (-?[\d.]+) (-?[\d.]+) Tm(.*?)\bT[Jj]", RegexOptions.Singleline))
			{
				// Example: "1 0 0 1 56.69 700 cm" followed by "1 0 0 1 0 -10.27 Tm" gives a run at
				// (56.69, 689.73). The " TJ" consumed by the match is appended again so the string
				// handed to textOf ends with a show operator.
				result.Add(new Run
				{
					x = num(m.Groups[1].Value) + num(m.Groups[3].Value),
					y = num(m.Groups[2].Value) + num(m.Groups[4].Value),
					text = Pdf.textOf(m.Groups[5].Value + " TJ"),
				});
			}
			return result;
		}

		private static double num(string s)
		{
			// Invariant culture makes the dot decimals of the PDF parse the same way on machines
			// whose culture writes a comma.
			return double.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>the first run on the page whose text starts with the given text</summary>
		private static Run find(string content, string text)
		{
			// The runs are rebuilt from the whole content on every call. The test is an ordinal
			// prefix match, so find(page, "Row1") would also accept a run that reads "Row10" if
			// that run came first. A null return makes any later .x or .y read throw.
			foreach (Run r in runs(content))
			{
				if (r.text.StartsWith(text, StringComparison.Ordinal))
				{
					return r;
				}
			}
			return null;
		}

		/// <summary>the number of the page (from 0) whose text holds the given text, or -1</summary>
		private static int pageOf(Pdf pdf, string text)
		{
			List<string> pages = pdf.pageContents();
			// Pages are scanned from the first one, so text that repeats on several pages, such as
			// a table header, reports its earliest page.
			for (int i = 0; i < pages.Count; i++)
			{
				if (find(pages[i], text) != null)
				{
					return i;
				}
			}
			return -1;
		}

		private static string cell(string text, string attributes = "")
		{
			// attributes is appended straight after the tag name, so it must begin with a space,
			// as every caller's value does. The empty default gives a bare cell.
			return "<fo:table-cell" + attributes + "><fo:block>" + text + "</fo:block></fo:table-cell>";
		}

		private static string lorem(int times)
		{
			// Repeats one fixed sentence "times" times. The tests use it to make blocks and cells
			// long enough to reach page breaks or to be split.
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < times; i++)
			{
				sb.Append("Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore. ");
			}
			return sb.ToString();
		}

		[Fact]
		public void TableListAndFootnoteBecomeAPdf()
		{
			StringBuilder rows = new StringBuilder();
			// 45 bordered, padded rows follow the footnote, the list and the header. The
			// assertions below expect the table body to break onto a second page.
			for (int i = 1; i <= 45; i++)
			{
				rows.Append("<fo:table-row>").Append(cell("Row" + i, " border=\"0.5pt solid black\" padding=\"2pt\""))
					.Append(cell("Value" + i, " border=\"0.5pt solid black\" padding=\"2pt\"")).Append("</fo:table-row>");
			}
			// The list uses label-end() and body-start(), so each label ends 3mm before its body,
			// and the body starts 15mm from the list's start edge.
			string fo = Pdf.document(
				"<fo:block>Anchor here<fo:footnote><fo:inline>*</fo:inline><fo:footnote-body><fo:block>FootBody text</fo:block></fo:footnote-body></fo:footnote> and on.</fo:block>"
				+ "<fo:list-block provisional-distance-between-starts=\"15mm\" provisional-label-separation=\"3mm\">"
				+ "<fo:list-item><fo:list-item-label end-indent=\"label-end()\"><fo:block>1.</fo:block></fo:list-item-label>"
				+ "<fo:list-item-body start-indent=\"body-start()\"><fo:block>ItemOne</fo:block></fo:list-item-body></fo:list-item>"
				+ "<fo:list-item><fo:list-item-label end-indent=\"label-end()\"><fo:block>2.</fo:block></fo:list-item-label>"
				+ "<fo:list-item-body start-indent=\"body-start()\"><fo:block>ItemTwo</fo:block></fo:list-item-body></fo:list-item></fo:list-block>"
				+ "<fo:table><fo:table-column column-width=\"50mm\"/><fo:table-column column-width=\"50mm\"/>"
				+ "<fo:table-header><fo:table-row>" + cell("HeadCell") + cell("HeadValue") + "</fo:table-row></fo:table-header>"
				+ "<fo:table-body>" + rows + "</fo:table-body></fo:table>");

			// A GUID-named folder gives each run its own in.fo and out.pdf. Unlike the other
			// tests, this one drives FODocument.generate with file paths.
			string dir = Path.Combine(Path.GetTempPath(), "ibex-structures-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				string foFile = Path.Combine(dir, "in.fo");
				string pdfFile = Path.Combine(dir, "out.pdf");
				File.WriteAllText(foFile, fo);
				// generate reads the FO file and writes the PDF at pdfFile. That file is read back
				// as bytes for the Pdf helper.
				new FODocument().generate(foFile, pdfFile);
				Pdf pdf = new Pdf(File.ReadAllBytes(pdfFile));

				// Both the page count reported by the PDF and the number of content streams read
				// back must be 2.
				Assert.Equal(2, pdf.pageCount());
				List<string> pages = pdf.pageContents();
				Assert.Equal(2, pages.Count);
				// the header is repeated on the second page, the rows follow each other
				Assert.NotNull(find(pages[0], "HeadCell"));
				Assert.NotNull(find(pages[1], "HeadCell"));
				// Row1 is on page 0 and Row45 on page 1, so the body runs in order across the
				// break.
				Assert.Equal(0, pageOf(pdf, "Row1"));
				Assert.Equal(1, pageOf(pdf, "Row45"));
				string all = pdf.text();
				for (int i = 1; i <= 45; i++)
				{
					// The word boundaries keep "Row1" from matching inside Row10 to Row19. Exactly
					// one match per row shows that no row is dropped or repeated at the break.
					Assert.Single(Regex.Matches(all, @"\bRow" + i + @"\b"));
				}
				// the list body starts at provisional-distance-between-starts from its label
				Run label = find(pages[0], "2.");
				Run body = find(pages[0], "ItemTwo");
				// The label "2." starts at 56.69 and its body at 56.69 + 15 * 2.835 = 99.21. A
				// precision of 1 rounds both values to one decimal place before comparing.
				Assert.Equal(BodyLeft, label.x, 1);
				Assert.Equal(BodyLeft + 15 * Mm, body.x, 1);
				// the footnote is at the foot of the page of its anchor
				Run anchor = find(pages[0], "Anchor here");
				Run note = find(pages[0], "FootBody text");
				Assert.NotNull(note);
				// Row30 must be on page 0; otherwise find returns null and reading .y throws.
				Assert.True(note.y < find(pages[0], "Row30").y, "footnote below the table on its page");
				// y is a baseline, so a one-line footnote at the foot of the body has y between
				// 56.69 and 76.69.
				Assert.True(note.y > BodyBottom && note.y < BodyBottom + 20, "footnote at the foot: " + note.y);
				Assert.True(anchor.y > note.y);
			}
			finally
			{
				// The recursive delete removes the folder with both files, even when an assertion
				// above has failed.
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void ColumnWidthsAreFixedThenShareTheRestInProportion()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:table><fo:table-column column-width=\"40mm\"/>"
				+ "<fo:table-column column-width=\"proportional-column-width(1)\"/><fo:table-column column-width=\"proportional-column-width(3)\"/>"
				+ "<fo:table-body><fo:table-row>" + cell("ColA") + cell("ColB") + cell("ColC") + "</fo:table-row>"
				+ "<fo:table-row>" + cell("SpanAB", " number-columns-spanned=\"2\"") + cell("LastC") + "</fo:table-row></fo:table-body></fo:table>"));
			string page = pdf.pageContents()[0];
			// The body is 210mm minus two 20mm margins, which is 170mm. After the fixed 40mm
			// column, the other 130mm is shared 1:3, so column B is 32.5mm wide. B starts at 56.69
			// + 113.39 = 170.08 and C at 170.08 + 92.13 = 262.2.
			double body_width = 170 * Mm;
			double b = BodyLeft + 40 * Mm;
			double c = b + (body_width - 40 * Mm) / 4;
			Assert.Equal(BodyLeft, find(page, "ColA").x, 1);
			Assert.Equal(b, find(page, "ColB").x, 1);
			Assert.Equal(c, find(page, "ColC").x, 1);
			// A cell spanning two columns starts at column A's edge, and the next cell in its row
			// falls in column C.
			Assert.Equal(BodyLeft, find(page, "SpanAB").x, 1);
			Assert.Equal(c, find(page, "LastC").x, 1);
		}

		[Fact]
		public void HeaderAndFooterAreRepeatedOnEachPageAndFitInTheBody()
		{
			StringBuilder rows = new StringBuilder();
			// Each second cell holds two blocks, so every row is two lines tall. The assertions
			// below expect 60 rows to need at least three pages.
			for (int i = 1; i <= 60; i++)
			{
				rows.Append("<fo:table-row>").Append(cell("Row" + i, " padding=\"3pt\"")).Append(cell("two lines<fo:block>of text</fo:block>", " padding=\"3pt\"")).Append("</fo:table-row>");
			}
			// The header row has one cell; the footer row has one cell spanning both columns. Each
			// page must show both of them.
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:table><fo:table-column column-width=\"60mm\"/><fo:table-column column-width=\"60mm\"/>"
				+ "<fo:table-header><fo:table-row>" + cell("TopHead", " padding=\"3pt\"") + "</fo:table-row></fo:table-header>"
				+ "<fo:table-footer><fo:table-row>" + cell("BottomFoot", " padding=\"3pt\" number-columns-spanned=\"2\"") + "</fo:table-row></fo:table-footer>"
				+ "<fo:table-body>" + rows + "</fo:table-body></fo:table>"));
			List<string> pages = pdf.pageContents();
			Assert.True(pages.Count >= 3);
			// last_row carries over from page to page, so the Row numbers must run from 1 to 60
			// over the whole document with no gap or repeat.
			int last_row = 0;
			foreach (string page in pages)
			{
				Run head = find(page, "TopHead");
				Run foot = find(page, "BottomFoot");
				Assert.NotNull(head);
				Assert.NotNull(foot);
				// the footer is the last thing of the table on the page, inside the body region
				Assert.True(foot.y - 3 - 3 > BodyBottom, "footer inside the body: " + foot.y);
				foreach (Run r in runs(page))
				{
					if (r.text.StartsWith("Row"))
					{
						// Every body row on a page lies between that page's header baseline and
						// footer baseline.
						Assert.True(r.y < head.y && r.y > foot.y);
						// Substring(3) drops the "Row" prefix. Runs from the second cells never
						// start with "Row", so they are skipped.
						Assert.Equal(last_row + 1, int.Parse(r.text.Substring(3)));
						last_row++;
					}
				}
			}
			Assert.Equal(60, last_row);
		}

		[Fact]
		public void RowWithKeepTogetherIsNotSplitButARowTooBigForAPageIs()
		{
			// Spacer ends with 200mm of space. The assertions expect the kept row, with 12 copies
			// of lorem, to move whole to page 1. The next row, with 30 copies, starts on page 1
			// and ends on page 2, because it is split.
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block space-after=\"200mm\">Spacer</fo:block>"
				+ "<fo:table><fo:table-column column-width=\"100mm\"/><fo:table-body>"
				+ "<fo:table-row keep-together.within-page=\"always\">" + cell("KeptStart " + lorem(12) + " KeptEnd") + "</fo:table-row>"
				+ "<fo:table-row>" + cell("BigStart " + lorem(30) + " BigEnd") + "</fo:table-row>"
				+ "</fo:table-body></fo:table>"));
			Assert.Equal(0, pageOf(pdf, "Spacer"));
			Assert.Equal(1, pageOf(pdf, "KeptStart"));
			// textOf on a whole content stream: KeptEnd on the same page as KeptStart shows the
			// row was not split.
			Assert.Contains("KeptEnd", Pdf.textOf(pdf.pageContents()[1]));
			// the big row starts after the kept one and runs on over the next page
			Assert.Equal(1, pageOf(pdf, "BigStart"));
			Assert.Contains("BigEnd", Pdf.textOf(pdf.pageContents()[2]));
		}

		[Fact]
		public void CellsSpanningRowsPushTheCellsOfTheRowsBelowAlong()
		{
			string b = " border=\"0.5pt solid black\"";
			// Tall spans rows 1 to 3 in column A, so the cells of rows 2 and 3 are pushed to
			// columns B and C. Row 3's two-column cell covers B and C. Row 4 again fills all three
			// columns.
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:table><fo:table-column column-width=\"30mm\" number-columns-repeated=\"3\"/><fo:table-body>"
				+ "<fo:table-row>" + cell("Tall", b + " number-rows-spanned=\"3\"") + cell("R1B", b) + cell("R1C", b) + "</fo:table-row>"
				+ "<fo:table-row>" + cell("R2B", b) + cell("R2C", b) + "</fo:table-row>"
				+ "<fo:table-row>" + cell("R3Wide", b + " number-columns-spanned=\"2\"") + "</fo:table-row>"
				+ "<fo:table-row>" + cell("R4A", b) + cell("R4B", b) + cell("R4C", b) + "</fo:table-row>"
				+ "</fo:table-body></fo:table>"));
			string page = pdf.pageContents()[0];
			Run tall = find(page, "Tall");
			Run r1b = find(page, "R1B");
			Run r2b = find(page, "R2B");
			Run r2c = find(page, "R2C");
			Run r3 = find(page, "R3Wide");
			Run r4a = find(page, "R4A");
			// Equal x values show the shifted cells land in the same columns as row 1's B and C
			// cells.
			Assert.Equal(r1b.x, r2b.x, 1);
			Assert.Equal(find(page, "R1C").x, r2c.x, 1);
			Assert.Equal(r1b.x, r3.x, 1);
			Assert.Equal(tall.x, r4a.x, 1);
			Assert.Equal(find(page, "R4B").x, r1b.x, 1);
			// the rows go down the page; the fourth row is below the spanned cell's three rows
			Assert.True(tall.y == r1b.y && r1b.y > r2b.y && r2b.y > r3.y && r3.y > r4a.y);
		}

		[Fact]
		public void FootnoteGoesToTheFootOfItsPageOrOnToTheNextWhenThePageIsFull()
		{
			string footnote(string name, int size)
			{
				// Each footnote body has two blocks: the name followed by "size" copies of lorem,
				// then the name joined to "Second block". This lets both the order and the
				// completeness of the body be checked.
				return "<fo:footnote><fo:inline>*</fo:inline><fo:footnote-body><fo:block>" + name + " " + lorem(size) + "</fo:block>"
					+ "<fo:block>" + name + "Second block</fo:block></fo:footnote-body></fo:footnote>";
			}
			// 170mm of space before the lorem block puts the Big anchor low on page 0. The
			// assertions expect the 12-copy footnote to move to page 1 while the one-copy
			// SmallNote stays at page 0's foot.
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>Small" + footnote("SmallNote", 1) + " anchor.</fo:block>"
				+ "<fo:block space-before=\"170mm\">" + lorem(6) + "</fo:block>"
				+ "<fo:block>Big" + footnote("BigNote", 12) + " anchor on a full page.</fo:block>"
				+ "<fo:block>" + lorem(4) + "</fo:block>"));
			List<string> pages = pdf.pageContents();
			Assert.Equal(2, pages.Count);
			// "SmallNote" is a prefix of "SmallNoteSecond block" too, so find returns whichever of
			// the two comes first in the stream.
			Run small = find(pages[0], "SmallNote");
			Assert.NotNull(small);
			Assert.True(small.y < find(pages[0], "Big").y, "below the text of the page");
			// every block of the footnote-body is there, one below the other
			Assert.True(find(pages[0], "SmallNoteSecond").y < small.y);
			Assert.True(find(pages[1], "BigNoteSecond").y < find(pages[1], "BigNote").y);
			// The anchor line starting "Big" stays on page 0 even though its footnote does not.
			Assert.Equal(0, pageOf(pdf, "Big"));
			// no room for it under its anchor: it goes to the foot of the next page
			Assert.Equal(1, pageOf(pdf, "BigNote"));
			Run big = find(pages[1], "BigNote");
			// Every run on page 1 that starts with "Lorem" must lie above the carried footnote's
			// first line.
			foreach (Run r in runs(pages[1]))
			{
				if (r.text.StartsWith("Lorem"))
				{
					Assert.True(r.y > big.y);
				}
			}
		}

		[Fact]
		public void FootnoteLongerThanAPageRunsOnOverTheNextPagesWithNothingLost()
		{
			StringBuilder note = new StringBuilder();
			// 24 parts, each three copies of lorem long, make one footnote body; the test expects
			// it to run over several pages.
			for (int i = 1; i <= 24; i++)
			{
				note.Append("<fo:block>Part" + i + " " + lorem(3) + "</fo:block>");
			}
			// The anchor is in the first block. 30 body blocks follow, so the flow continues while
			// the footnote is carried on.
			StringBuilder flow = new StringBuilder("<fo:block>Anchor<fo:footnote><fo:inline>*</fo:inline><fo:footnote-body>" + note + "</fo:footnote-body></fo:footnote> here.</fo:block>");
			for (int i = 1; i <= 30; i++)
			{
				flow.Append("<fo:block>Body" + i + " " + lorem(2) + "</fo:block>");
			}
			Pdf pdf = Pdf.fromFO(Pdf.document(flow.ToString()));
			// last_page starts at the anchor's page. Each Part must be on that page or later, and
			// never on an earlier page than the part before it.
			int last_page = pageOf(pdf, "Anchor");
			for (int i = 1; i <= 24; i++)
			{
				// One match per part, and below one per body block, shows nothing is lost or
				// duplicated across the page breaks.
				Assert.Single(Regex.Matches(pdf.text(), @"\bPart" + i + @"\b"));
				// The trailing space keeps "Part1" from matching Part10 to Part19 through find's
				// prefix test.
				int page = pageOf(pdf, "Part" + i + " ");
				Assert.True(page >= last_page, "Part" + i + " on page " + page);
				last_page = page;
			}
			for (int i = 1; i <= 30; i++)
			{
				Assert.Single(Regex.Matches(pdf.text(), @"\bBody" + i + @"\b"));
			}
		}

		[Fact]
		public void FootnotesInTableRowsCarriedToTheNextPageComeOutInTheOrderOfTheirAnchors()
		{
			StringBuilder rows = new StringBuilder();
			int notes = 0;
			// Every sixth of the 70 rows gets a footnote, so there are 11 notes numbered in row
			// order. Note n is anchored in Row 6n.
			for (int i = 1; i <= 70; i++)
			{
				string text = "Row" + i;
				if (i % 6 == 0)
				{
					notes++;
					text += "<fo:footnote><fo:inline>*</fo:inline><fo:footnote-body><fo:block>Note" + notes + " " + lorem(3) + "</fo:block></fo:footnote-body></fo:footnote>";
				}
				rows.Append("<fo:table-row>").Append(cell(text)).Append(cell("Value" + i)).Append("</fo:table-row>");
			}
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:table><fo:table-column column-width=\"50mm\"/><fo:table-column column-width=\"50mm\"/>"
				+ "<fo:table-body>" + rows + "</fo:table-body></fo:table>"));
			List<int> order = new List<int>();
			List<string> pages = pdf.pageContents();
			for (int p = 0; p < pages.Count; p++)
			{
				foreach (Run r in runs(pages[p]))
				{
					// Only the first line of a note begins with "NoteN ", so each note is added to
					// order once.
					Match m = Regex.Match(r.text, @"^Note(\d+) ");
					if (m.Success)
					{
						int n = int.Parse(m.Groups[1].Value);
						order.Add(n);
						// A note may be on its anchor's page or a later one, never an earlier one.
						Assert.True(p >= pageOf(pdf, "Row" + (n * 6)), "Note" + n + " before its anchor");
					}
				}
			}
			// the notes that do not fit on the first page are carried over, yet all keep the order of their anchors
			Assert.Equal(notes, order.Count);
			for (int i = 0; i < notes; i++)
			{
				// Comparing each entry with i + 1 checks the sequence 1 to 11 entry by entry.
				Assert.Equal(i + 1, order[i]);
			}
		}

		[Fact]
		public void TableFooterWithRetrievedMarkerStaysAboveTheFootnotesOfItsPage()
		{
			string footnote(string name)
			{
				return "<fo:footnote><fo:inline>*</fo:inline><fo:footnote-body><fo:block>" + name + "</fo:block></fo:footnote-body></fo:footnote>";
			}
			StringBuilder rows = new StringBuilder();
			// The 69 rows each hold a marker "Sum i" of class "sub". Rows 5 and 50 also anchor
			// footnotes, and one more footnote sits in the block before the table, which makes the
			// three notes counted below.
			for (int i = 1; i <= 69; i++)
			{
				rows.Append("<fo:table-row>").Append(cell("<fo:marker marker-class-name=\"sub\">Sum" + i + "</fo:marker>Row" + i))
					.Append(cell(i == 5 || i == 50 ? "Cited" + footnote("CellNote" + i) : "v")).Append("</fo:table-row>");
			}
			// retrieve-position-within-table "last-ending" makes the footer on each page pick the
			// marker of the last row that ends on that page.
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block>Before" + footnote("BlockNote") + "</fo:block>"
				+ "<fo:table><fo:table-column column-width=\"60mm\"/><fo:table-column column-width=\"60mm\"/>"
				+ "<fo:table-footer><fo:table-row>" + cell("Footer <fo:retrieve-table-marker retrieve-class-name=\"sub\" retrieve-position-within-table=\"last-ending\"/>")
				+ "</fo:table-row></fo:table-footer><fo:table-body>" + rows + "</fo:table-body></fo:table>"));
			List<string> pages = pdf.pageContents();
			Assert.True(pages.Count >= 2);
			int with_notes = 0;
			foreach (string page in pages)
			{
				Run footer = find(page, "Footer");
				Assert.NotNull(footer);
				// last_row ends up as the number of the last Row run, in stream order, on this
				// page.
				int last_row = 0;
				foreach (Run r in runs(page))
				{
					Match m = Regex.Match(r.text, @"^Row(\d+)");
					if (m.Success)
					{
						last_row = int.Parse(m.Groups[1].Value);
					}
				}
				// the footer shows the marker of the last row on the page
				Assert.Contains("Footer Sum" + last_row, Pdf.textOf(page));
				foreach (Run r in runs(page))
				{
					if (r.text.Contains("Note"))
					{
						// a whole line (14.4pt) from the footer's baseline down to the footnote's: they do not overlap
						Assert.True(footer.y - r.y >= 14.3, "footer at " + footer.y + " over the footnote at " + r.y);
						// with_notes counts every run containing "Note" over all pages; BlockNote,
						// CellNote5 and CellNote50 must add up to exactly 3.
						with_notes++;
					}
				}
			}
			Assert.Equal(3, with_notes);

			// a retrieve-table-marker without a class name retrieves nothing, and the table is still written
			Pdf unnamed = Pdf.fromFO(Pdf.document("<fo:table><fo:table-header><fo:table-row>" + cell("Head <fo:retrieve-table-marker/>")
				+ "</fo:table-row></fo:table-header><fo:table-body><fo:table-row>" + cell("Body") + "</fo:table-row></fo:table-body></fo:table>"));
			Assert.Contains("Head", unnamed.text());
			Assert.Contains("Body", unnamed.text());
		}

		[Fact]
		public void RetrieveMarkerShowsTheFirstAndLastMarkerStartingOnThePage()
		{
			StringBuilder flow = new StringBuilder();
			// Twelve paragraphs, each carrying a marker SecN and 6pt of space after, must fill
			// exactly two pages, as asserted below.
			for (int i = 1; i <= 12; i++)
			{
				flow.Append("<fo:block space-after=\"6pt\"><fo:marker marker-class-name=\"sec\">Sec" + i + "</fo:marker>Para" + i + " " + lorem(5) + "</fo:block>");
			}
			// The page master is written out in full so it can carry a region-before. Its static
			// content retrieves the first and the last "sec" marker starting on each page. The
			// body's 15mm top margin keeps the body text clear of the 10mm region.
			Pdf pdf = Pdf.fromFO("<?xml version=\"1.0\"?><fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\"><fo:layout-master-set>"
				+ "<fo:simple-page-master master-name=\"p\" page-width=\"210mm\" page-height=\"297mm\" margin=\"20mm\">"
				+ "<fo:region-body margin-top=\"15mm\"/><fo:region-before extent=\"10mm\"/></fo:simple-page-master></fo:layout-master-set>"
				+ "<fo:page-sequence master-reference=\"p\"><fo:static-content flow-name=\"xsl-region-before\"><fo:block>"
				+ "First <fo:retrieve-marker retrieve-class-name=\"sec\" retrieve-position=\"first-starting-within-page\"/> last "
				+ "<fo:retrieve-marker retrieve-class-name=\"sec\" retrieve-position=\"last-starting-within-page\"/></fo:block></fo:static-content>"
				+ "<fo:flow flow-name=\"xsl-region-body\">" + flow + "</fo:flow></fo:page-sequence></fo:root>");
			List<string> pages = pdf.pageContents();
			Assert.Equal(2, pages.Count);
			for (int p = 0; p < 2; p++)
			{
				List<int> paras = new List<int>();
				foreach (Run r in runs(pages[p]))
				{
					// Only a paragraph's first line starts with ParaN, so paras holds just the
					// paragraphs that begin on this page, matching "starting-within-page".
					Match m = Regex.Match(r.text, @"^Para(\d+)");
					if (m.Success)
					{
						paras.Add(int.Parse(m.Groups[1].Value));
					}
				}
				Assert.NotEmpty(paras);
				// For example, if page 0 holds Para1 to Para7, its header must read "First Sec1
				// last Sec7".
				Assert.Contains("First Sec" + paras[0] + " last Sec" + paras[paras.Count - 1], Pdf.textOf(pages[p]));
			}
		}

		[Fact]
		public void HiddenContentKeepsItsPlaceAndCollapsedContentIsLeftOut()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>First</fo:block><fo:block visibility=\"hidden\">HiddenText</fo:block><fo:block>Second</fo:block>"
				+ "<fo:block visibility=\"collapse\">CollapsedText</fo:block><fo:block>Third <fo:inline visibility=\"collapse\">GoneText</fo:inline>end</fo:block>"));
			string page = pdf.pageContents()[0];
			string text = Pdf.textOf(page);
			// Neither hidden nor collapsed text is written as text at all.
			Assert.DoesNotContain("HiddenText", text);
			Assert.DoesNotContain("CollapsedText", text);
			Assert.DoesNotContain("GoneText", text);
			// Hidden keeps its line and collapse removes its whole block, so First to Second spans
			// two line steps and Second to Third spans one. The line spacing is measured from the
			// page, not fixed in the test.
			double line = find(page, "First").y - find(page, "Second").y;
			Assert.Equal(2 * (find(page, "Second").y - find(page, "Third").y), line, 1);
		}

		[Fact]
		public void StartFloatPushesTheLinesBesideItAlong()
		{
			// The start float's container is 40mm wide, so the paragraph's first line begins at
			// 56.69 + 113.39 = 170.08. The block after 30mm of space, below the float, starts at
			// the left edge again.
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block><fo:float float=\"start\"><fo:block-container width=\"40mm\"><fo:block>FloatBox</fo:block></fo:block-container></fo:float>"
				+ "Beside the float " + lorem(4) + "</fo:block>"
				+ "<fo:block space-before=\"30mm\">Below</fo:block>"));
			string page = pdf.pageContents()[0];
			Assert.Equal(BodyLeft, find(page, "FloatBox").x, 1);
			Assert.Equal(BodyLeft + 40 * Mm, find(page, "Beside").x, 1);
			Assert.Equal(BodyLeft, find(page, "Below").x, 1);
		}

		[Fact]
		public void StartFloatAfterAForcedPageBreakIsLevelWithItsParagraph()
		{
			// The float's paragraph is the second block on page 1, after a forced break. Its first
			// line and the float's first line must share a baseline.
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>First page</fo:block><fo:block break-before=\"page\">Intro</fo:block>"
				+ "<fo:block><fo:float float=\"start\"><fo:block-container width=\"40mm\"><fo:block>FloatBox</fo:block><fo:block>Second</fo:block></fo:block-container></fo:float>"
				+ "Beside the float " + lorem(4) + "</fo:block>"));
			string page = pdf.pageContents()[1];
			Assert.Equal(find(page, "Beside").y, find(page, "FloatBox").y, 1);
		}

		[Fact]
		public void TableTooWideToSitBesideASideFloatStartsJustBelowIt()
		{
			// A fixed 140mm table is wider than the 170 - 40 = 130mm left beside a 40mm float. It
			// must start 30mm, the float's height, below the float's first baseline.
			string table = "<fo:table width=\"140mm\" table-layout=\"fixed\"><fo:table-column column-width=\"140mm\"/><fo:table-body><fo:table-row>";
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block><fo:float float=\"start\"><fo:block-container width=\"40mm\" height=\"30mm\"><fo:block>StartBox</fo:block></fo:block-container></fo:float>Para</fo:block>"
				+ table + cell("WideOne") + "</fo:table-row></fo:table-body></fo:table>"
				+ "<fo:block><fo:float float=\"end\"><fo:block-container width=\"40mm\" height=\"30mm\"><fo:block>EndBox</fo:block></fo:block-container></fo:float>Para</fo:block>"
				+ table + cell("WideTwo") + "</fo:table-row></fo:table-body></fo:table>"
				+ "<fo:block>After</fo:block>"));
			string page = pdf.pageContents()[0];
			Assert.Equal(find(page, "StartBox").y - 30 * Mm, find(page, "WideOne").y, 1);
			// The same holds for an end float on the right side.
			Assert.Equal(find(page, "EndBox").y - 30 * Mm, find(page, "WideTwo").y, 1);
			Assert.True(find(page, "After").y < find(page, "WideTwo").y);
		}

		[Fact]
		public void BlockBelowTwoFloatsOrClearingThemStartsBelowTheLowest()
		{
			// a start float lower than the end float beside the same paragraph, then a table too wide for either
			string page = Pdf.fromFO(Pdf.document(
				"<fo:block><fo:float float=\"start\"><fo:block-container width=\"40mm\" height=\"40mm\"><fo:block>StartBox</fo:block></fo:block-container></fo:float>"
				+ "<fo:float float=\"end\"><fo:block-container width=\"40mm\" height=\"20mm\"><fo:block>EndBox</fo:block></fo:block-container></fo:float>Para</fo:block>"
				+ "<fo:table width=\"140mm\" table-layout=\"fixed\"><fo:table-column column-width=\"140mm\"/><fo:table-body><fo:table-row>"
				+ cell("WideOne") + "</fo:table-row></fo:table-body></fo:table><fo:block>After</fo:block>")).pageContents()[0];
			// The lower of the two floats, the 40mm start float, decides where the table goes; the
			// 20mm end float would give a higher position.
			Assert.Equal(find(page, "StartBox").y - 40 * Mm, find(page, "WideOne").y, 1);
			Assert.True(find(page, "After").y < find(page, "WideOne").y);

			// a short start float placed beside a taller one, then a block that clears both
			page = Pdf.fromFO(Pdf.document(
				"<fo:block><fo:float float=\"start\"><fo:block-container width=\"40mm\" height=\"40mm\"><fo:block>TallBox</fo:block></fo:block-container></fo:float>Para</fo:block>"
				+ "<fo:block><fo:float float=\"start\"><fo:block-container width=\"30mm\" height=\"10mm\"><fo:block>ShortBox</fo:block></fo:block-container></fo:float>Para</fo:block>"
				+ "<fo:block clear=\"start\">Cleared</fo:block>")).pageContents()[0];
			// TallBox reaches lower than ShortBox, so clear="start" puts Cleared 40mm below
			// TallBox's baseline.
			Assert.Equal(find(page, "TallBox").y - 40 * Mm, find(page, "Cleared").y, 1);
		}

		[Fact]
		public void BeforeFloatGoesToTheTopOfTheNextPageAboveTheBodyText()
		{
			// A before float is taken out of its paragraph. The 30 paragraphs after it fill the
			// pages, and the float is expected at the top of page 1.
			StringBuilder flow = new StringBuilder("<fo:block>Anchor para <fo:float float=\"before\"><fo:block>BeforeFloat text</fo:block></fo:float> after the anchor.</fo:block>");
			for (int i = 1; i <= 30; i++)
			{
				flow.Append("<fo:block>Para" + i + " " + lorem(3) + "</fo:block>");
			}
			Pdf pdf = Pdf.fromFO(Pdf.document(flow.ToString()));
			List<string> pages = pdf.pageContents();
			Assert.Equal(0, pageOf(pdf, "Anchor para"));
			// With a plain pattern, exactly one copy of the float's text may appear in the whole
			// document.
			Assert.Single(Regex.Matches(pdf.text(), "BeforeFloat"));
			// not laid out at its anchor, but in the before-float area, above the body text of the page after
			Assert.Contains("Anchor para after the anchor.", Pdf.textOf(pages[0]));
			Assert.Equal(1, pageOf(pdf, "BeforeFloat"));
			Run flot = find(pages[1], "BeforeFloat");
			Assert.Equal(BodyLeft, flot.x, 1);
			// 770 is about 15pt below the body's 785.2 top, so the float's first baseline is on
			// the body's first line.
			Assert.True(flot.y > 770, "at the top of the body: " + flot.y);
			foreach (Run r in runs(pages[1]))
			{
				if (r.text.StartsWith("Para"))
				{
					// Each paragraph line must be at least 10pt below the float's baseline.
					// Substring(0, 6) names the paragraph in the failure message.
					Assert.True(r.y < flot.y - 10, r.text.Substring(0, 6) + " below the float: " + r.y);
				}
			}
		}

		[Fact]
		public void ContainerShorterThanItsMinimumHeightGrowsToTheMinimumNotTheMaximum()
		{
			string page = Pdf.fromFO(Pdf.document(
				"<fo:block-container block-progression-dimension.minimum=\"30mm\" block-progression-dimension.maximum=\"80mm\">"
				+ "<fo:block>Short</fo:block></fo:block-container><fo:block>Below</fo:block>")).pageContents()[0];
			// Short and Below are each the first line of their box, so their baselines differ by
			// the container's height: 30mm, its minimum, not the 80mm maximum.
			Assert.Equal(30 * Mm, find(page, "Short").y - find(page, "Below").y, 1);
		}

		[Fact]
		public void AbsolutelyPositionedContainerTurnsItsContentByItsReferenceOrientation()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>Before</fo:block><fo:block-container absolute-position=\"absolute\" top=\"50mm\" left=\"50mm\" width=\"60mm\" height=\"30mm\""
				+ " reference-orientation=\"90\"><fo:block>Turned text</fo:block></fo:block-container>"));
			// Captures the six numbers of the cm before the text object whose TJ array opens with
			// the one-letter string (T), the start of "Turned text".
			Match m = Regex.Match(pdf.pageContents()[0], @"(-?[\d.]+) (-?[\d.]+) (-?[\d.]+) (-?[\d.]+) (-?[\d.]+) (-?[\d.]+) cm\s+BT[^\]]*\[\(T\)");
			Assert.True(m.Success);
			// the text runs up the page from the container's bottom left corner
			Assert.Equal("0 1 -1 0", m.Groups[1].Value + " " + m.Groups[2].Value + " " + m.Groups[3].Value + " " + m.Groups[4].Value);
			// x is the body's left edge plus left="50mm". y is the container's bottom: the top
			// 50mm and the height 30mm below the body top, 785.15 - 226.77 = 558.38.
			Assert.Equal(BodyLeft + 50 * Mm, num(m.Groups[5].Value), 1);
			Assert.Equal(785.15 - 80 * Mm, num(m.Groups[6].Value), 1);
		}

		[Fact]
		public void TurnedContainersKeepTheirWidthAndHeightAndATurnedCellTakesItsRowsHeight()
		{
			// box is left open after "reference-orientation=", so each use appends the angle, the
			// content and the closing tag.
			string box = "<fo:block-container width=\"40mm\" height=\"30mm\" border=\"1pt solid red\" reference-orientation=";
			Pdf pdf = Pdf.fromFO(Pdf.document(box + "\"90\"><fo:block>Ninety</fo:block></fo:block-container>"
				+ box + "\"180\"><fo:block>Half</fo:block></fo:block-container>" + box + "\"270\"><fo:block>Back</fo:block></fo:block-container>"
				+ "<fo:table table-layout=\"fixed\" width=\"120mm\"><fo:table-column column-width=\"20mm\"/><fo:table-column column-width=\"100mm\"/>"
				+ "<fo:table-body><fo:table-row>" + cell("Turned", " reference-orientation=\"90\"") + cell(lorem(1)) + "</fo:table-row></fo:table-body></fo:table>"
				+ "<fo:block>After the table</fo:block>"));
			string page = pdf.pageContents()[0];
			// the top and the left side of each red border: 40mm wide and 30mm high, borders included
			MatchCollection tops = Regex.Matches(page, @"1 0 0 RG\s+0 -0.5 m ([\d.]+) ");
			MatchCollection sides = Regex.Matches(page, @"1 0 0 RG\s+0.5 0 m 0.5 -([\d.]+) ");
			Assert.Equal(3, tops.Count);
			Assert.Equal(3, sides.Count);
			for (int i = 0; i < 3; i++)
			{
				// 40mm is 113.39pt, and the +2 adds the 1pt border on both sides, giving 115.39.
				// The side is 85.04 + 2 = 87.04.
				Assert.Equal(40 * Mm + 2, num(tops[i].Groups[1].Value), 1);
				Assert.Equal(30 * Mm + 2, num(sides[i].Groups[1].Value), 1);
			}
			// the text turned by 90 degrees starts at the bottom of its box: its lines are 30mm long
			Assert.Equal(785.15 - 1 - 30 * Mm, num(Regex.Match(page, @"0 1 -1 0 [\d.]+ ([\d.]+) cm").Groups[1].Value), 1);
			// the text turned by 270 degrees starts at the top of its box, inside the border
			Assert.Equal(785.15 - 2 * (30 * Mm + 2) - 1, num(Regex.Match(page, @"0 -1 1 0 [\d.]+ ([\d.]+) cm").Groups[1].Value), 1);
			// the turned cell does not push the rest of the page away
			Assert.Equal(0, pageOf(pdf, "After the table"));
		}

		[Fact]
		public void TurnedAreasRightToLeftAndTurnedCellsWithoutARowHeightOfTheirOwn()
		{
			string turned = " reference-orientation=\"90\"";
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block-container writing-mode=\"rl-tb\" width=\"40mm\" height=\"30mm\" border=\"1pt solid red\"" + turned + "><fo:block>Leftward</fo:block></fo:block-container>"
				+ "<fo:block>Before</fo:block><fo:table table-layout=\"fixed\" width=\"60mm\"><fo:table-column column-width=\"30mm\" number-columns-repeated=\"2\"/><fo:table-body>"
				+ "<fo:table-row>" + cell("Third long heading", turned) + cell("Second", turned) + "</fo:table-row>"
				+ "<fo:table-row>" + cell("Spanned", turned + " number-rows-spanned=\"2\"") + cell("row one") + "</fo:table-row>"
				+ "<fo:table-row>" + cell("row two") + "</fo:table-row><fo:table-row>" + cell("x") + cell("row three") + "</fo:table-row>"
				+ "</fo:table-body></fo:table><fo:block>After the tables</fo:block>"));
			string page = pdf.pageContents()[0];
			// right to left, the turned box is 40mm wide and 30mm high too
			Assert.Equal(40 * Mm + 2, num(Regex.Match(page, @"1 0 0 RG\s+0 -0.5 m ([\d.]+) ").Groups[1].Value), 1);
			Assert.Equal(30 * Mm + 2, num(Regex.Match(page, @"1 0 0 RG\s+0.5 0 m 0.5 -([\d.]+) ").Groups[1].Value), 1);
			// a row of turned cells only is as high as its longest line, and the next row starts at its foot
			double heading = num(Regex.Match(page, @"0 1 -1 0 [\d.]+ ([\d.]+) cm\s+BT[^\]]*\(hir").Groups[1].Value);
			double height = find(page, "Before").y - find(page, "row one").y;
			// The first row, made only of turned cells, must be 30mm to 50mm tall, measured from
			// Before's baseline to row one's baseline.
			Assert.InRange(height, 30 * Mm, 50 * Mm);
			// the first baseline of a line of 12pt Helvetica is 10.266pt below the line's top
			Assert.Equal(find(page, "row one").y + 10.266, heading, 1);
			// a turned cell spanning two rows is as high as the two rows
			Assert.Equal(find(page, "x").y + 10.266, num(Regex.Match(page, @"0 1 -1 0 [\d.]+ ([\d.]+) cm\s+BT[^\]]*\(Spanned").Groups[1].Value), 1);
			// The turned table must not push the block after it onto page 1.
			Assert.Equal(0, pageOf(pdf, "After the tables"));
		}

		[Fact]
		public void TwoColumnRegionCarriesFootnotesThatDoNotFitToAPageOfTheirOwn()
		{
			// Inside this test, the local string lorem hides the lorem method. Its 14 sentences
			// make each footnote long.
			string lorem = "";
			for (int i = 0; i < 14; i++)
			{
				lorem += "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor. ";
			}
			string flow = "<fo:block>Start";
			for (int n = 1; n <= 3; n++)
			{
				flow += "<fo:footnote><fo:inline>[" + n + "]</fo:inline><fo:footnote-body><fo:block>Note" + n + " " + lorem + "</fo:block></fo:footnote-body></fo:footnote> and";
			}
			flow += " end.</fo:block>";
			// The extra arguments give Pdf.document a 20mm margin and a two-column region-body.
			// The three long footnotes are anchored in one block.
			Pdf pdf = Pdf.fromFO(Pdf.document(flow, "margin=\"20mm\"", "<fo:region-body column-count=\"2\"/>"));
			Assert.True(pdf.pageCount() >= 2);
			string text = pdf.text();
			for (int n = 1; n <= 3; n++)
			{
				// Each "NoteN " must appear exactly once in the whole document, so none of the
				// carried footnotes is lost or repeated.
				Assert.Single(Regex.Matches(text, "Note" + n + " "));
			}
		}

		[Fact]
		public void SpannedCellWithSeparateBordersHasAnUnbrokenTopBorder()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:table table-layout=\"fixed\" width=\"100mm\" border-collapse=\"separate\" border-separation=\"4mm\">"
				+ "<fo:table-column column-width=\"50mm\" number-columns-repeated=\"2\"/><fo:table-body><fo:table-row>"
				+ cell("Span", " border=\"1pt solid black\" number-columns-spanned=\"2\"") + "</fo:table-row></fo:table-body></fo:table>"));
			// the top border is stroked one piece a column, from the cell's corner: the second piece starts where the first ends
			MatchCollection pieces = Regex.Matches(pdf.pageContents()[0], @"W n[^S]*?(-?[\d.]+) -0\.5 m (-?[\d.]+) -0\.5 l");
			Assert.Equal(2, pieces.Count);
			// There is one piece per 50mm column, and the second piece's start x equals the first
			// piece's end x to one decimal place.
			Assert.Equal(num(pieces[0].Groups[2].Value), num(pieces[1].Groups[1].Value), 1);
		}

		[Fact]
		public void CollapsedTableWithAHeaderOfMoreThanThirtyRowsKeepsEveryRow()
		{
			StringBuilder rows = new StringBuilder();
			for (int i = 1; i <= 32; i++)
			{
				// The 32 bordered rows all go in the header of a collapse-model table that has a
				// single body row.
				rows.Append("<fo:table-row>").Append(cell("Head" + i, " border=\"0.5pt solid black\"")).Append("</fo:table-row>");
			}
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:table table-layout=\"fixed\" width=\"100mm\" border-collapse=\"collapse\"><fo:table-column column-width=\"100mm\"/>"
				+ "<fo:table-header>" + rows + "</fo:table-header>"
				+ "<fo:table-body><fo:table-row>" + cell("BodyRow", " border=\"0.5pt solid black\"") + "</fo:table-row></fo:table-body></fo:table>"));
			// the header's borders are resolved thirty rows at a time: every row of it and the body are there
			string text = pdf.text();
			for (int i = 1; i <= 32; i++)
			{
				// The word boundaries keep Head1 from matching inside Head10 to Head19 or Head30
				// to Head32.
				Assert.Single(Regex.Matches(text, @"\bHead" + i + @"\b"));
			}
			Assert.Contains("BodyRow", text);
		}

		[Fact]
		public void RoundedBorderIsStrokedAtTheWidthOfItsSides()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block xmlns:ibex=\"http://www.xmlpdf.com/2003/ibex/Format\" border=\"4pt solid red\" padding=\"6pt\" ibex:radius-top-left=\"10pt\" "
				+ "ibex:radius-top-right=\"10pt\" ibex:radius-bottom-left=\"10pt\" ibex:radius-bottom-right=\"10pt\">Rounded</fo:block>"));
			// all four sides and corners are one 4pt wide path: the left side is not drawn thinner
			MatchCollection widths = Regex.Matches(pdf.pageContents()[0], @"(?<![\d.])([\d.]+) w\b");
			Assert.NotEmpty(widths);
			foreach (Match w in widths)
			{
				Assert.Equal(4, num(w.Groups[1].Value), 3);
			}
		}
	}
}
