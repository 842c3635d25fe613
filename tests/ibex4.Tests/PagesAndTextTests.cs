/*
 * Renders XSL-FO strings with Pdf.fromFO and checks where text lands by parsing the page content
 * streams. placed() turns each text run into a position by adding the cm translation to the Tm
 * offset. pageOf() finds the page that shows a string, and gaps() reads the word-spacing numbers
 * of a TJ array. smallPages() and fillers() build short pages with a header showing the page
 * number, so a number of one-line filler blocks leaves a known number of lines free on page 1. The
 * tests cover page master choice, alignment and justification, keeps, widows and orphans, baseline
 * shifts, columns, backgrounds, line breaking of ideographs and Hangul, bidirectional reordering
 * and error reporting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ibex4.fontdatabase;
using ibex4.logging;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests
{
	/// <summary>
	/// The rules the main job rests on: which page master each page takes, where lines and words go
	/// (alignment, justification, indents, baseline shifts, columns), where pages break, how a TrueType
	/// family is embedded, how right-to-left text is reordered, and how mistakes in the FO are reported.
	/// </summary>
	public class PagesAndTextTests
	{
		private const string FO = "xmlns:fo=\"http://www.w3.org/1999/XSL/Format\"";

		/// <summary>one piece of text as written on a page: where its line starts (x, y of the line, x of the text in it, baseline offset) and what it shows</summary>
		private class Placed
		{
			/// <summary>
			/// x is the cm x plus the Tm x, y is the line's cm y, and baseline is the cm y plus the
			/// Tm y; see placed().
			/// </summary>
			public float x;
			public float y;
			public float baseline;
			public string tj;
			public string text;
		}

		private static float num(string s)
		{
			// The invariant culture keeps '.' as the decimal mark whatever the test machine's
			// locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>the text runs of one page content stream, in the order written</summary>
		private static List<Placed> placed(string content)
		{
			List<Placed> result = new List<Placed>();
			// Singleline lets .*? cross line breaks between cm, BT, Tm and TJ. The lazy
			// quantifiers pair each cm with the first TJ after it, and a run written without this
			// "1 0 0 1 … cm BT" form is not picked up.
			foreach (Match m in Regex.Matches(content, @"1 0 0 1 (-?[\d.]+) (-?[\d.]+) cm BT.*?1 0 0 1 (-?[\d.]+) (-?[\d.]+) Tm\s*\[(.*?)\]\s*TJ", RegexOptions.Singleline))
			{
				Placed p = new Placed();
				p.x = num(m.Groups[1].Value) + num(m.Groups[3].Value);
				p.y = num(m.Groups[2].Value);
				p.baseline = num(m.Groups[2].Value) + num(m.Groups[4].Value);
				p.tj = m.Groups[5].Value;
				// The array is wrapped back into a TJ operation so that Pdf.textOf can decode it.
				p.text = Pdf.textOf("[" + p.tj + "] TJ");
				result.Add(p);
			}
			return result;
		}

		private static Placed find(List<Placed> runs, string text)
		{
			// This returns the first run, in content order, whose text contains the string, and
			// fails the test with the text named if there is none.
			Placed p = runs.Find(r => r.text.Contains(text));
			Assert.True(p != null, "no run shows '" + text + "'");
			return p;
		}

		/// <summary>the number (1-based) of the page whose content shows the text, 0 if none does</summary>
		private static int pageOf(Pdf pdf, string text)
		{
			List<string> pages = pdf.pageContents();
			for (int i = 0; i < pages.Count; i++)
			{
				if (Pdf.textOf(pages[i]).Contains(text))
				{
					return i + 1;
				}
			}
			return 0;
		}

		/// <summary>the gaps a TJ array puts between words (numbers of at least three digits), as written</summary>
		private static List<float> gaps(string tj)
		{
			List<float> result = new List<float>();
			// Only numbers of three or more digits that are followed by a string count, so small
			// kerning adjustments are skipped; "[(Lorem) -278 (ipsum)]" gives [-278].
			foreach (Match m in Regex.Matches(tj, @"(-?\d{3,}(?:\.\d+)?)(?=\s*[(<])"))
			{
				result.Add(num(m.Groups[1].Value));
			}
			return result;
		}

		/// <summary>a 100mm square page, 10mm margins, a header of 8mm above a body of 70mm: thirteen 12pt lines</summary>
		private static string smallPages(string flow, string blockAttributes = "")
		{
			return "<fo:root " + FO + "><fo:layout-master-set>"
				+ "<fo:simple-page-master master-name=\"p\" page-width=\"100mm\" page-height=\"100mm\" margin=\"10mm\">"
				+ "<fo:region-body margin-top=\"10mm\"/><fo:region-before extent=\"8mm\"/></fo:simple-page-master></fo:layout-master-set>"
				+ "<fo:page-sequence master-reference=\"p\"><fo:static-content flow-name=\"xsl-region-before\"><fo:block>Head <fo:page-number/></fo:block></fo:static-content>"
				+ "<fo:flow flow-name=\"xsl-region-body\">" + flow + "</fo:flow></fo:page-sequence></fo:root>";
		}

		private static string fillers(int count)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < count; i++)
			{
				// Each filler is one short line. On the 13-line body, fillers(10) leaves 3 lines
				// of page 1 free and fillers(11) leaves 2.
				sb.Append("<fo:block>Filler ").Append(i).Append("</fo:block>");
			}
			return sb.ToString();
		}

		private const string LOREM = "Lorem ipsum dolor sit amet consectetur adipiscing elit sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. ";

		private static string master(string name, string region)
		{
			// The page is 148 by 210 mm, which is 419.53 by 595.28 points, the /MediaBox size
			// checked below; region-name lets each master have its own header region.
			return "<fo:simple-page-master master-name=\"" + name + "\" page-width=\"148mm\" page-height=\"210mm\" margin=\"10mm\">"
				+ "<fo:region-body margin-top=\"12mm\"/><fo:region-before extent=\"10mm\" region-name=\"" + region + "\"/></fo:simple-page-master>";
		}

		private static string header(string region, string word)
		{
			// The header reads the word followed by the page number, for example "ODD 3", which
			// the page-master test matches against.
			return "<fo:static-content flow-name=\"" + region + "\"><fo:block>" + word + " <fo:page-number/></fo:block></fo:static-content>";
		}

		[Fact]
		public void PageMastersAreChosenByPositionOddEvenAndBlank()
		{
			string fo = "<fo:root " + FO + "><fo:layout-master-set>"
				+ master("first", "r-first") + master("odd", "r-odd") + master("even", "r-even") + master("blank", "r-blank")
				+ "<fo:page-sequence-master master-name=\"chapter\"><fo:repeatable-page-master-alternatives>"
				+ "<fo:conditional-page-master-reference master-reference=\"blank\" blank-or-not-blank=\"blank\"/>"
				+ "<fo:conditional-page-master-reference master-reference=\"first\" page-position=\"first\"/>"
				+ "<fo:conditional-page-master-reference master-reference=\"odd\" odd-or-even=\"odd\"/>"
				+ "<fo:conditional-page-master-reference master-reference=\"even\" odd-or-even=\"even\"/>"
				+ "</fo:repeatable-page-master-alternatives></fo:page-sequence-master></fo:layout-master-set>"
				+ "<fo:page-sequence master-reference=\"chapter\" force-page-count=\"even\">"
				+ header("r-first", "FIRST") + header("r-odd", "ODD") + header("r-even", "EVEN") + header("r-blank", "BLANK")
				+ "<fo:flow flow-name=\"xsl-region-body\"><fo:block>one</fo:block><fo:block break-before=\"page\">two</fo:block>"
				+ "<fo:block break-after=\"page\">three</fo:block><fo:block>four</fo:block></fo:flow></fo:page-sequence>"
				+ "<fo:page-sequence master-reference=\"odd\" initial-page-number=\"10\">" + header("r-odd", "ODD")
				+ "<fo:flow flow-name=\"xsl-region-body\"><fo:block>ten</fo:block></fo:flow></fo:page-sequence></fo:root>";

			// Page 1 takes "first"; "two" breaks to even page 2, where "three" also goes; its
			// break-after sends "four" to odd page 3. force-page-count="even" then adds blank page
			// 4, which takes "blank" because that condition is listed first. The second sequence
			// starts at 10.
			Pdf pdf = Pdf.fromFO(fo);

			Assert.Equal(5, pdf.pageCount());
			List<string> pages = pdf.pageContents().ConvertAll(Pdf.textOf);
			// The first upper-case word followed by a number on each page is the header.
			Assert.Equal(new[] { "FIRST 1", "EVEN 2", "ODD 3", "BLANK 4", "ODD 10" },
				pages.ConvertAll(t => Regex.Match(t, @"[A-Z]+ \d+").Value));
			Assert.Contains("one", pages[0]);
			Assert.Contains("two", pages[1]);
			Assert.Contains("three", pages[1]);
			Assert.Contains("four", pages[2]);
			Assert.DoesNotContain("four", pages[3]);
			Assert.Contains("ten", pages[4]);
			Assert.Matches(@"/MediaBox \[0 0 419\.5\d* 595\.2\d*\]", pdf.raw);

			// after a page from a repeatable reference, the next page is no longer the first of its sequence
			pdf = Pdf.fromFO("<fo:root " + FO + "><fo:layout-master-set>" + master("first", "r-first") + master("odd", "r-odd") + master("even", "r-even")
				+ "<fo:page-sequence-master master-name=\"book\"><fo:repeatable-page-master-reference master-reference=\"odd\" maximum-repeats=\"1\"/>"
				+ "<fo:repeatable-page-master-alternatives><fo:conditional-page-master-reference master-reference=\"first\" page-position=\"first\"/>"
				+ "<fo:conditional-page-master-reference master-reference=\"even\" page-position=\"rest\"/></fo:repeatable-page-master-alternatives>"
				+ "</fo:page-sequence-master></fo:layout-master-set><fo:page-sequence master-reference=\"book\">"
				+ header("r-first", "FIRST") + header("r-odd", "ODD") + header("r-even", "EVEN")
				+ "<fo:flow flow-name=\"xsl-region-body\"><fo:block>one</fo:block><fo:block break-before=\"page\">two</fo:block></fo:flow></fo:page-sequence></fo:root>");
			// maximum-repeats="1" uses "odd" for page 1. Page 2 then comes from the alternatives
			// and is no longer first, so page-position="rest" picks "even".
			Assert.Equal(new[] { "ODD 1", "EVEN 2" }, pdf.pageContents().ConvertAll(Pdf.textOf).ConvertAll(t => Regex.Match(t, @"[A-Z]+ \d+").Value));
		}

		[Fact]
		public void HeaderShowsThePageNumberOnEveryPageOfALongFlow()
		{
			StringBuilder flow = new StringBuilder();
			for (int i = 0; i < 40; i++)
			{
				flow.Append("<fo:block>Para ").Append(i).Append(". ").Append(LOREM).Append("</fo:block>");
			}

			Pdf pdf = Pdf.fromFO(smallPages(flow.ToString()));

			List<string> pages = pdf.pageContents();
			Assert.True(pdf.pageCount() >= 10, "only " + pdf.pageCount() + " pages");
			Assert.Equal(pdf.pageCount(), pages.Count);
			for (int i = 0; i < pages.Count; i++)
			{
				// The trailing space requires the number to end there, so "Head 1" cannot match
				// the header of page 10.
				Assert.StartsWith("Head " + (i + 1) + " ", Pdf.textOf(pages[i]));
			}
			string text = pdf.text();
			int at = 0;
			for (int i = 0; i < 40; i++)
			{
				// The ordinal search starts from the previous hit, which enforces order; the
				// period keeps "Para 1." from matching "Para 10.".
				int next = text.IndexOf("Para " + i + ".", at, StringComparison.Ordinal);
				Assert.True(next >= at, "Para " + i + " missing or out of order");
				at = next;
			}
		}

		[Fact]
		public void TextAlignPlacesLinesAndJustifySpreadsTheWordsOfFullLines()
		{
			string lorem2 = LOREM + LOREM + LOREM;
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block text-align=\"start\">StartWord</fo:block>"
				+ "<fo:block text-align=\"center\">CenterWord</fo:block>"
				+ "<fo:block text-align=\"end\">CenterWord</fo:block>"
				+ "<fo:block text-align=\"justify\">J1 " + lorem2 + "</fo:block>"
				+ "<fo:block text-align=\"justify\" text-align-last=\"justify\">J2 " + lorem2 + "</fo:block>"
				+ "<fo:block text-indent=\"30pt\">I1 " + lorem2 + "</fo:block>"
				+ "<fo:block end-indent=\"20pt\" text-align=\"end\">CenterWord</fo:block>"));

			List<Placed> runs = placed(pdf.pageContents()[0]);
			float left = find(runs, "StartWord").x;
			List<Placed> same = runs.FindAll(r => r.text.Contains("CenterWord"));
			// same[0] is the centred word, same[1] the end-aligned one and same[2] the end-aligned
			// one with end-indent. Offsets are measured from the start edge.
			float center = same[0].x - left;
			float end = same[1].x - left;
			Assert.True(center > 100, "centred text at " + center);
			// Centred text is shifted by half the free space and end-aligned text by all of it, so
			// the end offset is twice the centre offset.
			Assert.InRange(end, 2 * center - 0.1f, 2 * center + 0.1f);
			// The end-indent of 20 points moves the end-aligned word 20 points toward the start.
			Assert.Equal(end - 20, same[2].x - left, 2);

			// justified: every gap of a full line is the same and wider than a space; the last line keeps plain spaces
			List<Placed> j1 = runs.FindAll(r => r.y <= find(runs, "J1").y && r.y > find(runs, "J2").y);
			Assert.True(j1.Count >= 3, "J1 has " + j1.Count + " lines");
			foreach (Placed line in j1.GetRange(0, j1.Count - 1))
			{
				List<float> g = gaps(line.tj);
				Assert.NotEmpty(g);
				Assert.All(g, x => Assert.Equal(g[0], x, 0));
				// The tests treat −278 as a plain space, so a justified gap must be more negative,
				// that is, wider.
				Assert.True(g[0] < -279, "gap " + g[0] + " in a justified line");
				Assert.Equal(left, line.x);
			}
			// The last line of a justify block keeps plain −278 gaps unless text-align-last is
			// justify, which the J2 check below covers.
			Assert.All(gaps(j1[j1.Count - 1].tj), x => Assert.Equal(-278f, x));
			List<Placed> j2 = runs.FindAll(r => r.y <= find(runs, "J2").y && r.y > find(runs, "I1").y);
			Assert.True(gaps(j2[j2.Count - 1].tj)[0] < -279, "text-align-last=justify leaves the last line unjustified");

			// text-indent moves the first line only
			List<Placed> i1 = runs.FindAll(r => r.y <= find(runs, "I1").y && r.y > same[2].y);
			Assert.Equal(left + 30, i1[0].x, 2);
			Assert.Equal(left, i1[1].x, 2);
		}

		/// <summary>a heading on the last line of page 1, then a long paragraph</summary>
		private static string heading(string keep, string para)
		{
			// Twelve fillers fill 12 of the 13 body lines, so HEADING lands on the last line of
			// page 1.
			return fillers(12) + "<fo:block" + keep + ">HEADING</fo:block><fo:block>BODY " + para + "</fo:block>";
		}

		/// <summary>a seven-line paragraph with room for six on page 1</summary>
		private static string seven(string widows)
		{
			// Preserved linefeeds make W1 to W7 seven lines; after 7 fillers, 6 lines of page 1
			// are free. orphans="1" lets the split point be set by widows alone.
			return smallPages(fillers(7) + "<fo:block linefeed-treatment=\"preserve\" orphans=\"1\" widows=\"" + widows + "\">W1\nW2\nW3\nW4\nW5\nW6\nW7</fo:block>");
		}

		[Fact]
		public void KeepsBreaksWidowsAndOrphansDecideWhereAPageEnds()
		{
			string para = LOREM + LOREM;

			// room for three lines on page 1: the paragraph splits there unless it is kept together
			Assert.Equal(1, pageOf(Pdf.fromFO(smallPages(fillers(10) + "<fo:block>KEPT " + para + "</fo:block>")), "KEPT"));
			// The paragraph is longer than the 3 free lines; keep-together moves the whole block
			// to page 2.
			Assert.Equal(2, pageOf(Pdf.fromFO(smallPages(fillers(10) + "<fo:block keep-together.within-page=\"always\">KEPT " + para + "</fo:block>")), "KEPT"));

			// a heading on the last line of page 1 goes with its text when kept with next
			Pdf loose = Pdf.fromFO(smallPages(heading("", para)));
			Assert.Equal(1, pageOf(loose, "HEADING"));
			Pdf kept = Pdf.fromFO(smallPages(heading(" keep-with-next.within-page=\"always\"", para)));
			// keep-with-next takes the heading over with the first line of the body, so both start
			// page 2.
			Assert.Equal(2, pageOf(kept, "HEADING"));
			Assert.Equal(2, pageOf(kept, "BODY"));

			// room for two lines: enough for orphans="1", not for orphans="3"
			Assert.Equal(1, pageOf(Pdf.fromFO(smallPages(fillers(11) + "<fo:block orphans=\"1\" widows=\"1\">PARA " + para + "</fo:block>")), "PARA"));
			// With 2 lines free, orphans="3" cannot leave three lines on page 1, so the paragraph
			// starts on page 2.
			Assert.Equal(2, pageOf(Pdf.fromFO(smallPages(fillers(11) + "<fo:block orphans=\"3\">PARA " + para + "</fo:block>")), "PARA"));

			// a seven-line paragraph with room for six: widows="2" takes two lines over, widows="1" one
			Assert.Equal(new[] { 1, 2 }, new[] { pageOf(Pdf.fromFO(seven("1")), "W6"), pageOf(Pdf.fromFO(seven("1")), "W7") });
			// With widows="1", W1 to W6 stay on page 1 and W7 moves; with widows="2", W6 and W7
			// both move and W5 is the last line on page 1.
			Assert.Equal(new[] { 1, 2, 2 }, new[] { pageOf(Pdf.fromFO(seven("2")), "W5"), pageOf(Pdf.fromFO(seven("2")), "W6"), pageOf(Pdf.fromFO(seven("2")), "W7") });

			// page breaks before and after blocks
			Pdf breaks = Pdf.fromFO(smallPages("<fo:block>A1</fo:block><fo:block break-after=\"page\">A2</fo:block><fo:block>B1</fo:block><fo:block break-before=\"page\">C1</fo:block>"));
			Assert.Equal(3, breaks.pageCount());
			// break-after on A2 sends B1 to page 2, and break-before on C1 starts page 3.
			Assert.Equal(new[] { 1, 1, 2, 3 }, new[] { pageOf(breaks, "A1"), pageOf(breaks, "A2"), pageOf(breaks, "B1"), pageOf(breaks, "C1") });
		}

		[Fact]
		public void InlineBaselineShiftRaisesAndLowersItsText()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>E=mc<fo:inline baseline-shift=\"super\" font-size=\"8pt\">SUP</fo:inline> H<fo:inline baseline-shift=\"sub\">SUB</fo:inline>O "
				+ "up<fo:inline baseline-shift=\"5pt\">FIVE</fo:inline> <fo:inline baseline-shift=\"super\">outer <fo:inline color=\"red\">INNER</fo:inline></fo:inline> "
				+ "p<fo:inline baseline-shift=\"-3pt\"><fo:character character=\"Q\"/>/<fo:page-number/></fo:inline></fo:block>"));

			List<Placed> runs = placed(pdf.pageContents()[0]);
			float baseline = find(runs, "E=mc").baseline;
			// The asserted shifts are +4 for the 8pt superscript, +6 and −6 for super and sub at
			// the surrounding size, and +5 and −3 for lengths. INNER has no shift of its own, so
			// it inherits its parent's +6.
			Assert.Equal(baseline + 4f, find(runs, "SUP").baseline, 2);
			Assert.Equal(baseline - 6f, find(runs, "SUB").baseline, 2);
			Assert.Equal(baseline + 5f, find(runs, "FIVE").baseline, 2);
			Assert.Equal(baseline + 6f, find(runs, "INNER").baseline, 2);
			Assert.Equal(baseline - 3f, find(runs, "Q/1").baseline, 2);
		}

		[Fact]
		public void AlignmentBaselineTextAfterEdgePutsTheTextOnTheEdgeBelowTheBaseline()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>Big <fo:character character=\"A\" font-size=\"8pt\" alignment-baseline=\"text-after-edge\"/> "
				+ "<fo:character character=\"C\" font-size=\"8pt\" alignment-baseline=\"after-edge\"/> end</fo:block>"
				+ "<fo:block>NEXT</fo:block>"));

			List<Placed> runs = placed(pdf.pageContents()[0]);
			float baseline = find(runs, "Big").baseline;
			// on a line of one font the text-after-edge is the after-edge, the font's descender below the baseline
			Assert.Equal(find(runs, "C").baseline, find(runs, "A").baseline, 2);
			Assert.InRange(find(runs, "A").baseline, baseline - 4f, baseline - 1f);
			// The text must stay on its own line, well above the baseline of the following block.
			Assert.True(find(runs, "A").baseline > find(runs, "NEXT").baseline + 8f, "the text is drawn in the next line");
		}

		[Fact]
		public void BlocksAfterASpanAllBlockFlowInTheColumns()
		{
			StringBuilder flow = new StringBuilder("<fo:block span=\"all\">TITLE</fo:block>");
			for (int i = 0; i < 30; i++)
			{
				flow.Append("<fo:block>P").Append(i).Append(" words in a column</fo:block>");
			}
			Pdf pdf = Pdf.fromFO(Pdf.document(flow.ToString(), "margin=\"20mm\" page-height=\"150mm\"",
				"<fo:region-body column-count=\"2\" column-gap=\"10mm\"/>").Replace("page-height=\"297mm\" ", ""));

			List<Placed> runs = placed(pdf.pageContents()[0]);
			Placed title = find(runs, "TITLE");
			Placed first = find(runs, "P0 ");
			Assert.True(first.y < title.y);
			Assert.Equal(title.x, first.x);
			// the body is 170mm wide: the second column starts 90mm (255pt) to the right of the first
			Placed second = runs.Find(r => r.x > first.x + 250);
			Assert.True(second != null, "nothing in the second column of page 1");
			Assert.Equal(first.x + 255.1f, second.x, 0);
			// Both columns begin at the same height under the spanning title.
			Assert.Equal(first.y, second.y, 1);
		}

		[Fact]
		public void RegionsAndInlinesPaintTheirBackgrounds()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>plain <fo:inline background-color=\"#00ff00\">green behind</fo:inline></fo:block>", "margin=\"20mm\"",
				"<fo:region-body background-color=\"#ff0000\" border=\"2pt solid #0000ff\"/>"));

			string page = pdf.pageContents()[0];
			// "1 0 0 rg" is the red fill of the region and "0 1 0 rg" the green fill of the
			// inline; their positions in the stream give the order of painting.
			int red = page.IndexOf("1 0 0 rg", StringComparison.Ordinal);
			int green = page.IndexOf("0 1 0 rg", StringComparison.Ordinal);
			Assert.True(red >= 0, "no region background");
			Assert.True(green > red, "no inline background over the region's");
			// The green fill must come before the inline's text in the stream so that the text is
			// drawn over it.
			Assert.True(green < page.IndexOf("een)", StringComparison.Ordinal), "the inline background is painted after its text");
			// The region's blue border is stroked with "0 0 1 RG".
			Assert.Contains("0 0 1 RG", page);
		}

		private static FODocument withDejaVu()
		{
			FontFinder finder = new FontFinder();
			// Fonts are searched only in this folder, so the test depends on that font being
			// installed there.
			finder.addSearchPath("/usr/share/fonts/truetype/dejavu");
			return new FODocument(finder);
		}

		private static string firstLineOf(FODocument doc, string text, out int lines)
		{
			// An end-indent of 130mm leaves a narrow line, so the text wraps after a few glyphs.
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block font-family=\"Droid Sans Fallback\" end-indent=\"130mm\">" + text + "</fo:block>"));
			string content = pdf.pageContents()[0];
			// Each line is counted as one BT text object on the page.
			lines = System.Text.RegularExpressions.Regex.Matches(content, @"\bBT\b").Count;
			// Only the text up to the first "ET" is decoded, which is the first line.
			return pdf.unicodeText(content.Substring(0, content.IndexOf("ET")));
		}

		[Fact]
		public void IdeographsBreakBetweenThemselvesAndHangulOnlyWithKoreanLineWrapping()
		{
			FontFinder finder = new FontFinder();
			finder.addSearchPath("/usr/share/fonts/truetype/droid");
			int lines;
			firstLineOf(new FODocument(finder), "中文文本应该在表意文字之间换行这一行很长所以需要折行", out lines);
			Assert.True(lines > 1);

			// about nine syllables fit on a line: words of five break at the space, unless syllables may break
			string hangul = "가나다라마 바사아자차 카타파하가";
			// Without Korean line wrapping, Hangul breaks only at spaces, so the first line ends
			// after the first five-syllable word.
			Assert.Equal("가나다라마", firstLineOf(new FODocument(finder), hangul, out lines).Trim());
			FODocument klw = new FODocument(finder);
			klw.Settings.EnableKoreanLineWrapping = true;
			// With wrapping enabled, syllables may break, so the first line carries on past the
			// space into the next word.
			Assert.StartsWith("가나다라마 바사", firstLineOf(klw, hangul, out lines));
		}

		[Fact]
		public void InlineEdgesAreDrawnAndAnInlineIdCanBeCited()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block>See page <fo:page-number-citation ref-id=\"x\"/>.</fo:block>"
				+ "<fo:block break-before=\"page\">Some <fo:inline id=\"x\" border=\"1pt solid red\">bordered</fo:inline> text.</fo:block>"));
			// The citation points at an inline's id, not a block's, and resolves to page 2.
			Assert.Contains("See page 2.", pdf.text());
			// the inline's start and end markers stroke its four red sides
			Assert.Equal(4, Regex.Matches(pdf.pageContents()[1], @"1 0 0 RG[^Q]* S Q").Count);
		}

		[Fact]
		public void RightToLeftTextIsReorderedAndMirroredByTheBidiAlgorithm()
		{
			Pdf pdf = Pdf.fromFO(withDejaVu(), Pdf.document(
				"<fo:block font-family=\"DejaVu Sans\">abc שלום עולם def</fo:block>"
				+ "<fo:block font-family=\"DejaVu Sans\" writing-mode=\"rl-tb\">(שלום) end</fo:block>"));

			List<Placed> runs = placed(pdf.pageContents()[0]);
			Assert.Equal(2, runs.Count);
			// unicodeText gives the glyphs in the order they are drawn, so the Hebrew words show
			// up reversed between the left-to-right words.
			Assert.Equal("abc םלוע םולש def", pdf.unicodeText(runs[0].tj));
			Assert.Equal("end (םולש)", pdf.unicodeText(runs[1].tj));
			// a right-to-left paragraph starts at the end edge
			Assert.True(runs[1].x > runs[0].x + 300, "the rl-tb line is not at the right");

			// borders of different widths at its start and end do not move a right-to-left line off the end edge
			string sides = " border-start-width=\"20pt\" border-start-style=\"solid\" border-end-width=\"2pt\" border-end-style=\"solid\"";
			runs = placed(Pdf.fromFO(Pdf.document("<fo:block writing-mode=\"rl-tb\">Same words</fo:block>"
				+ "<fo:block writing-mode=\"rl-tb\"" + sides + ">Same words</fo:block>")).pageContents()[0]);
			// The 20pt start border and the 2pt end border must not shift the right-to-left line;
			// both lines end at the same x.
			Assert.Equal(runs[0].x, runs[1].x, 1);
		}

		[Fact]
		public void MistakesInTheFoAreReportedInWords()
		{
			List<LogRecord> log = LogCapture.start();

			// Malformed XML is passed on as an XmlException and also logged as SEVERE.
			XmlException bad = Assert.Throws<XmlException>(() => Pdf.fromFO("<fo:root " + FO + "><fo:block></fo:root>"));
			Assert.Contains("does not match the end tag", bad.Message);
			Assert.True(LogCapture.logged(log, Level.SEVERE, "XML Exception"), "the malformed XML is not logged");

			// The misspelled element is skipped with a warning, and only the valid block's text
			// reaches the single page.
			Pdf skipped = Pdf.fromFO(Pdf.document("<fo:blok>lost</fo:blok><fo:block>kept</fo:block>"));
			Assert.Equal(1, skipped.pageCount());
			Assert.Equal("kept", skipped.text());
			Assert.True(LogCapture.logged(log, Level.WARNING, "'blok' is not a supported XSL-FO element"), "the unknown element is not logged");

			string noReference = Pdf.document("<fo:block>x</fo:block>").Replace("<fo:page-sequence master-reference=\"p\">", "<fo:page-sequence>");
			// A page-sequence with no master-reference, or with one that names no master, stops
			// the run with an exception whose message gives the reason.
			Assert.Contains("has no master-reference attribute", Assert.Throws<Exception>(() => Pdf.fromFO(noReference)).Message);

			string wrongReference = Pdf.document("<fo:block>x</fo:block>").Replace("master-reference=\"p\"", "master-reference=\"nosuch\"");
			Assert.Contains("no page sequence found called nosuch", Assert.Throws<Exception>(() => Pdf.fromFO(wrongReference)).Message);
		}
	}
}
