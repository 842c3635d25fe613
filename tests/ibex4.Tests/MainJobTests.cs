/*
 * Lays out a short two-block FO document and checks the PDF: its header and trailer, two pages
 * from the forced break, both texts, the bold Helvetica and Times fonts used, and the Producer
 * entry ending in "/Evaluation".
 */
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests
{
	public class MainJobTests
	{
		[Fact]
		public void FoBecomesAPdfWithItsTextAndFonts()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block font-weight=\"bold\">Hello world</fo:block><fo:block break-before=\"page\" font-family=\"Times\">Second page</fo:block>"));
			Assert.StartsWith("%PDF-1.", pdf.raw);
			Assert.EndsWith("%%EOF", pdf.raw.TrimEnd());
			Assert.Equal(2, pdf.pageCount());
			Assert.Contains("Hello world", pdf.text());
			Assert.Contains("Second page", pdf.text());
			Assert.Contains("/BaseFont /Helvetica-Bold", pdf.raw);
			Assert.Contains("/BaseFont /Times-Roman", pdf.raw);
			Assert.Matches(@"/Producer \([^)]*/Evaluation\)", pdf.raw);
		}
	}
}
