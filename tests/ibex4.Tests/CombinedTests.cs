/*
 * Each test builds a small FO document, renders it with Pdf.fromFO, and checks the page count, the
 * raw page content or the extracted text. The features under test are a footnote separator, an
 * index range crossing a page break, and folio affixes inside a page-sequence-wrapper.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests
{
	/// <summary>Faults that show only when features of a book-like document are combined.</summary>
	public class CombinedTests
	{
		/// <summary>
		/// The rule is 40pt long. It is drawn from the left edge of a body region that has no
		/// margins, so its path ends with a lineto at x 40. The footnote test's regex looks for
		/// exactly that.
		/// </summary>
		private const string Separator = "<fo:static-content flow-name=\"xsl-footnote-separator\"><fo:block>"
			+ "<fo:leader leader-pattern=\"rule\" leader-length=\"40pt\" rule-thickness=\"0.5pt\"/></fo:block></fo:static-content>";

		/// <summary>
		/// Wraps the content in one 200pt-square page master "p" and one page-sequence. The index
		/// test closes this sequence inside its content string and opens a second one.
		/// </summary>
		private static string sequence(string content)
		{
			return "<?xml version=\"1.0\"?><fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\"><fo:layout-master-set>"
				+ "<fo:simple-page-master master-name=\"p\" page-width=\"200pt\" page-height=\"200pt\"><fo:region-body/></fo:simple-page-master>"
				+ "</fo:layout-master-set><fo:page-sequence master-reference=\"p\">" + content + "</fo:page-sequence></fo:root>";
		}

		[Fact]
		public void FootnoteSeparatorOnlyOnPagesWithFootnotes()
		{
			Pdf pdf = Pdf.fromFO(sequence(Separator + "<fo:flow flow-name=\"xsl-region-body\">"
				+ "<fo:block>A<fo:footnote><fo:inline>1</fo:inline><fo:footnote-body><fo:block>Note</fo:block></fo:footnote-body></fo:footnote></fo:block>"
				+ "<fo:block break-before=\"page\">Second page</fo:block></fo:flow>"));
			// The break-before on the second block gives exactly two pages.
			Assert.Equal(2, pdf.pageCount());
			List<string> pages = pdf.pageContents();
			// Only the first page carries a footnote, so only it may show the separator rule.
			Assert.Matches(@" m 40 [-\d.]+ l ", pages[0]);
			Assert.DoesNotMatch(@" m 40 [-\d.]+ l ", pages[1]);
		}
	
		[Fact]
		public void IndexRangeBeginAtTheStartOfABlockIsCited()
		{
			// The range begins as the very first child of a block on page 1 and ends on page 2.
			// The citation on page 3 must cite both pages, either as a list or merged into a
			// range, which the regex accepts.
			Pdf pdf = Pdf.fromFO(sequence("<fo:flow flow-name=\"xsl-region-body\">"
				+ "<fo:block><fo:index-range-begin id=\"rb\" index-key=\"k\"/>One</fo:block>"
				+ "<fo:block break-before=\"page\">Two<fo:index-range-end ref-id=\"rb\"/></fo:block></fo:flow>"
				+ "</fo:page-sequence><fo:page-sequence master-reference=\"p\"><fo:flow flow-name=\"xsl-region-body\">"
				+ "<fo:block>Pages <fo:index-page-citation-list><fo:index-key-reference ref-index-key=\"k\"/></fo:index-page-citation-list></fo:block></fo:flow>"));
			// Two pages come from the first sequence and one from the second.
			Assert.Equal(3, pdf.pageCount());
			Assert.Matches(@"Pages 1(, |-)2", Pdf.textOf(pdf.pageContents()[2]));
		}

		[Fact]
		public void FolioPrefixInAPageSequenceInsideAWrapper()
		{
			// The folio prefix and suffix are replayed around each page number through
			// FolioPrefixHelper. Here the page sequence is nested in a wrapper, and the expected
			// text puts "A-" before the number and "*" after it.
			Pdf pdf = Pdf.fromFO("<?xml version=\"1.0\"?><fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\"><fo:layout-master-set>"
				+ "<fo:simple-page-master master-name=\"p\" page-width=\"200pt\" page-height=\"200pt\"><fo:region-body/></fo:simple-page-master>"
				+ "</fo:layout-master-set><fo:page-sequence-wrapper><fo:page-sequence master-reference=\"p\">"
				+ "<fo:folio-prefix>A-</fo:folio-prefix><fo:folio-suffix>*</fo:folio-suffix><fo:flow flow-name=\"xsl-region-body\">"
				+ "<fo:block>Page <fo:page-number/></fo:block></fo:flow></fo:page-sequence></fo:page-sequence-wrapper></fo:root>");
			Assert.Contains("Page A-1*", pdf.text());
		}
	}
}
