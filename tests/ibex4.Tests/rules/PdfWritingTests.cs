/*
 * writes PDF primitives through a PDF document's rendering context into memory and checks the
 * bytes. It also checks colour operators in the page contents of rendered FO, with the default
 * settings and with fewer decimals.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.fontdatabase;
using ibex4.logical;
using ibex4.renderer;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests.rules
{
	/// <summary>PDF primitives, compressed streams and colour operators as bytes</summary>
	public class PdfWritingTests
	{
		/// <summary>
		/// the context writes to the given stream, so anything written through it can be read back
		/// from output
		/// </summary>
		private static RenderingContext rc(MemoryStream output)
		{
			RenderingContext rc = new FODocumentImpl_PDF(new FontFinder()).getRC();
			rc.setDestinationStream(output);
			return rc;
		}

		[Fact]
		public void NameAndDictionaryAreWrittenAsPdfSyntax()
		{
			MemoryStream output = new MemoryStream();
			RenderingContext r = rc(output);
			PrimitiveDictionary dict = new PrimitiveDictionary();
			dict.addEntry(new Name("Type"), new Name("/Font"));
			dict.addEntry(new Name("Odd Name#1(x)/\u00E9"), new PrimitiveInteger(42));
			dict.addEntry(new Name("Type"), new Name("XObject"));
			dict.addEntry(new Name("Empty"), null);
			dict.writeAsPDF(r);
			string pdf = Encoding.ASCII.GetString(output.ToArray());
			// whitespace runs become one space, so the assertion does not depend on the line
			// breaks or indentation the writer uses
			string tokens = Regex.Replace(pdf, @"\s+", " ").Trim();
			// the key given twice keeps its first place and takes the later value; a null value is left out;
			// space, #, delimiters and non-ASCII (as UTF-8 bytes) are #xx escapes
			Assert.Equal("<< /Type /XObject /Odd#20Name#231#28x#29#2F#C3#A9 42 >>", tokens);
			Assert.False(dict.getIsEmpty());
			Assert.True(new PrimitiveDictionary().getIsEmpty());
		}

		[Fact]
		public void CompressedStreamInflatesBackToItsContent()
		{
			MemoryStream output = new MemoryStream();
			RenderingContext r = rc(output);
			PDFDictionaryWithStream stream = new PDFDictionaryWithStream(7);
			// 500 repeated x's deflate well; the content is 14 + 500 + 8 = 522 characters, so the
			// length check below needs a stream under 130 bytes
			string content = "BT /F1 12 Tf (" + new string('x', 500) + ") Tj ET\n";
			stream.append(content);
			stream.writeAsPDF(r);
			Pdf pdf = new Pdf(output.ToArray());
			// anchored at the start, so object 7 must be the first thing written, with its
			// dictionary ending right before "stream"
			Match m = Regex.Match(pdf.raw, @"^7 0 obj\s*<<(.*?)>>\s*stream\r?\n", RegexOptions.Singleline);
			Assert.True(m.Success, pdf.raw);
			Assert.Contains("/Filter /FlateDecode", m.Groups[1].Value);
			int length = int.Parse(Regex.Match(m.Groups[1].Value, @"/Length (\d+)").Groups[1].Value);
			Assert.True(length < content.Length / 4);
			// exactly /Length bytes of data, then an end-of-line and endstream, or the length in
			// the dictionary is wrong
			Assert.Matches(@"^\r?\nendstream\s+endobj", pdf.raw.Substring(m.Index + m.Length + length));
			using (ZLibStream z = new ZLibStream(new MemoryStream(pdf.bytes, m.Index + m.Length, length), CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(z, Encoding.Latin1))
			{
				Assert.Equal(content, reader.ReadToEnd());
			}
		}

		[Fact]
		public void ColourOperatorsTakeTheDecimalsOfTheSettings()
		{
			string flow = "<fo:block color=\"#123456\">coloured</fo:block>";
			Pdf three = Pdf.fromFO(Pdf.document(flow));
			// #12, #34 and #56 are 18, 52 and 86 out of 255, i.e. 0.0706, 0.2039 and 0.3373, which
			// round to three decimals by default
			Assert.Contains("0.071 0.204 0.337 rg", string.Join(" ", three.pageContents()));

			FODocument doc = new FODocument();
			doc.Settings.DecimalsOnRGBColor = 1;
			Pdf one = Pdf.fromFO(doc, Pdf.document(flow));
			string content = string.Join(" ", one.pageContents());
			Assert.Contains("0.1 0.2 0.3 rg", content);
			Assert.DoesNotContain("0.071", content);
		}
	}
}
