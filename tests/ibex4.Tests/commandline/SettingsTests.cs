/*
 * Each test writes a small FO document and runs Main through Cli once without an option and once
 * or more with it. It then compares what the option changed in the written PDF or log. Regex
 * helpers read the PDF text: the y offset of each text block, and the dictionary and /Length of
 * the first image. Comparisons are mostly relative (one run against another), so the tests do not
 * depend on exact layout values except where a number is traced.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests.commandline
{
	/// <summary>
	/// The options that the program copies into the document's Settings, each checked by what it
	/// changes in the PDF (or the log) that the library writes.
	/// </summary>
	[Collection("command line")]
	public class SettingsTests
	{
		/// <summary>
		/// Documents default to a 20mm margin; pass a different master to change it.
		/// </summary>
		static string fo(string flow, string master = "margin=\"20mm\"")
		{
			return Pdf.document(flow, master);
		}

		/// <summary>the y offsets of the text blocks on the first page, from the "1 0 0 1 x y cm" that places each</summary>
		static float[] blockTops(Pdf pdf)
		{
			// Each text block is placed by "1 0 0 1 x y cm" just before BT, and group 1 captures
			// y. PDF y grows upward, so tops[0] - tops[1] is the distance down to the second
			// block.
			MatchCollection places = Regex.Matches(pdf.pageContents()[0], @"1 0 0 1 [\d.]+ ([\d.]+) cm BT");
			float[] tops = new float[places.Count];
			for (int i = 0; i < tops.Length; i++)
			{
				// The invariant culture is used because PDF numbers always use '.' as the decimal
				// mark.
				tops[i] = float.Parse(places[i].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
			}
			return tops;
		}

		/// <summary>the dictionary of the first image XObject of the file</summary>
		static string imageDictionary(Pdf pdf)
		{
			// Singleline lets '.' cross line breaks. The tempered "(?!>>\s*stream)" keeps a match
			// inside one dictionary that ends right before "stream". The result is empty if no
			// image exists.
			return Regex.Match(pdf.raw, @"<<((?:(?!>>\s*stream).)*?/Subtype\s*/Image(?:(?!>>\s*stream).)*?)>>\s*stream", RegexOptions.Singleline).Groups[1].Value;
		}

		static int imageLength(Pdf pdf)
		{
			return int.Parse(Regex.Match(imageDictionary(pdf), @"/Length\s+(\d+)").Groups[1].Value);
		}

		/// <summary>
		/// A 1200pt line cannot fit on an A4 page of about 842pt, so the layout can never place it.
		/// </summary>
		const string TOO_TALL = "<fo:block>Before</fo:block><fo:block line-height=\"1200pt\">Tall line</fo:block><fo:block>After</fo:block>";

		[Fact]
		public void PageLimitsHangTestAndLayoutFailure()
		{
			using (Cli cli = new Cli())
			{
				cli.write("pages.fo", fo(Pdf.numbered("<fo:block break-before=\"page\">Page ", 0, 6, "</fo:block>")));
				// The six numbered blocks each start a new page, and -maxpages 2 cuts the output
				// at two pages.
				cli.run("-maxpages", "2", "pages.fo", "pages.pdf");
				Assert.Equal(2, cli.pdf("pages.pdf").pageCount());

				// a line taller than the page makes empty page after empty page
				cli.write("tall.fo", fo(TOO_TALL));
				string hang = cli.run("--hang-test", "3", "tall.fo", "hang.pdf");
				Assert.Contains("Created more than 3 sequential empty pages", hang);

				// The layout failure is reported, yet the PDF is still written and holds the tall
				// line.
				string failed = cli.run("-stop-when-layout-fails", "tall.fo", "failed.pdf");
				Assert.Contains("Layout failed, check PDF for overflowing elements", failed);
				Pdf result = cli.pdf("failed.pdf");
				Assert.Contains("Tall line", result.text());
			}
		}

		[Fact]
		public void PdfVersionPdfxVersionAndColourDecimals()
		{
			using (Cli cli = new Cli())
			{
				cli.write("colour.fo", fo("<fo:block color=\"rgb(10,200,30)\" background-color=\"#123456\">Colour</fo:block>"));
				// -decimals 1 rounds each component of 0-255 divided by 255. For rgb(10,200,30):
				// 0.039→0, 0.784→0.8, 0.118→0.1. For #123456: 18, 52 and 86 give 0.1 0.2 0.3.
				cli.run("-pdf-version", "1.5", "-decimals", "1", "colour.fo", "colour.pdf");
				Pdf result = cli.pdf("colour.pdf");
				Assert.StartsWith("%PDF-1.5", result.raw);
				string page = result.pageContents()[0];
				Assert.Contains("0.1 0.2 0.3 rg", page);
				Assert.Contains("0 0.8 0.1 rg", page);

				File.WriteAllBytes(cli.path("profile.icc"), new byte[128]);
				// An ibex:pdfx element that names the profile is placed before the
				// layout-master-set.
				cli.write("pdfx.fo", fo("<fo:block>PDF/X</fo:block>").Replace("<fo:layout-master-set>",
					"<ibex:pdfx xmlns:ibex=\"http://www.xmlpdf.com/2003/ibex/Format\" color-profile-file-name=\"" + cli.path("profile.icc") + "\"/><fo:layout-master-set>"));
				cli.run("-pdfx-version", "PDF/X-1a:2001", "pdfx.fo", "pdfx.pdf");
				Assert.Matches(@"/GTS_PDFXVersion\s*\(PDF/X-1a:2001\)", cli.pdf("pdfx.pdf").raw);
			}
		}

		[Fact]
		public void BidiAndShapingCanBeTurnedOff()
		{
			using (Cli cli = new Cli())
			{
				// سلام: seen (U+0633) comes first in the text, meem (U+0645) last
				cli.write("arabic.fo", fo("<fo:block font-family=\"DejaVu Sans\">\u0633\u0644\u0627\u0645</fo:block>"));
				// This reads the four hex digits mapped to glyph id 0001, the first glyph used,
				// which shows which letter was laid out first.
				Func<Pdf, string> firstGlyph = pdf => Regex.Match(string.Join("", pdf.streams()), @"<0001>\s*<(\w{4})>").Groups[1].Value;

				cli.run("-logfile", "bidi.log", "arabic.fo", "bidi.pdf");
				// With bidi on, the right-to-left word is reordered, so meem comes first.
				Assert.Equal("0645", firstGlyph(cli.pdf("bidi.pdf")));
				Assert.Contains("some characters require shaping", File.ReadAllText(cli.path("bidi.log")));

				cli.run("-disable-bidi", "arabic.fo", "nobidi.pdf");
				// Without bidi, the logical order stays, and seen comes first.
				Assert.Equal("0633", firstGlyph(cli.pdf("nobidi.pdf")));

				cli.run("-disable-shaping", "-logfile", "noshaping.log", "arabic.fo", "noshaping.pdf");
				// Turning off shaping keeps the bidi order, and the shaping notice is no longer
				// logged.
				Assert.Equal("0645", firstGlyph(cli.pdf("noshaping.pdf")));
				Assert.DoesNotContain("some characters require shaping", File.ReadAllText(cli.path("noshaping.log")));
			}
		}

		[Fact]
		public void LinkBordersAndHiddenOverflow()
		{
			using (Cli cli = new Cli())
			{
				cli.write("link.fo", fo("<fo:block id=\"t\">Target</fo:block><fo:block><fo:basic-link internal-destination=\"t\">Go</fo:basic-link></fo:block>"));
				cli.run("-lsb", "link.fo", "link.pdf");
				Assert.Matches(@"/Border\s*\[\s*255\s+1\s+1\s*\]", cli.pdf("link.pdf").raw);

				cli.write("overflow.fo", fo("<fo:block-container height=\"15mm\">" + Pdf.numbered("<fo:block>Overflow line ", 0, 10, "</fo:block>") + "</fo:block-container>"));
				cli.run("overflow.fo", "visible.pdf");
				// Without the option no clipping path (" W n") is drawn, so overflow stays
				// visible.
				Assert.DoesNotContain(" W n", cli.pdf("visible.pdf").pageContents()[0]);
				cli.run("-overflow-is-hidden", "overflow.fo", "hidden.pdf");
				// The clip rectangle's height is -42.5: 15mm is 15/25.4*72 ≈ 42.52pt, negative
				// because it extends downward from the top.
				Assert.Matches(@"[\d.]+ [\d.]+ [\d.]+ -42\.5\d* re (0 w )?W n", cli.pdf("hidden.pdf").pageContents()[0]);
			}
		}

		[Fact]
		public void LineHeightPageHeightLeadingAndReadAhead()
		{
			using (Cli cli = new Cli())
			{
				cli.write("lines.fo", fo("<fo:block font-size=\"10pt\">Line one</fo:block><fo:block font-size=\"10pt\">Line two</fo:block>"));
				cli.run("-line-height-normal", "2em", "lines.fo", "normal.pdf");
				float[] tops = blockTops(cli.pdf("normal.pdf"));
				// At 10pt, a normal line height of 2em gives 20pt between the two block tops.
				Assert.Equal(20f, tops[0] - tops[1], 2);

				cli.write("tight.fo", fo("<fo:block font-size=\"12pt\" line-height=\"6pt\">Line one</fo:block><fo:block font-size=\"12pt\" line-height=\"6pt\">Line two</fo:block>"));
				cli.run("tight.fo", "negative.pdf");
				float[] negative = blockTops(cli.pdf("negative.pdf"));
				// A 6pt line height under a 12pt font leaves the blocks 6pt apart, with negative
				// leading.
				Assert.Equal(6f, negative[0] - negative[1], 2);
				cli.run("-disable-negative-leading", "tight.fo", "positive.pdf");
				float[] positive = blockTops(cli.pdf("positive.pdf"));
				// With negative leading off, the gap grows to more than 11pt, close to the font
				// size.
				Assert.True(positive[0] - positive[1] > 11f, "negative leading is not disabled");

				// The document's own page-height is removed so that -page-height applies. The
				// MediaBox height 283.4 is 100mm, and the width 595.2 stays A4's.
				cli.write("short.fo", fo("<fo:block>Short page</fo:block>").Replace(" page-height=\"297mm\"", ""));
				string printed = cli.run("-page-height", "100mm", "-read-ahead", "30000", "short.fo", "short.pdf");
				Assert.Matches(@"/MediaBox\s*\[\s*0\s+0\s+595\.2\d*\s+283\.4\d*\s*\]", cli.pdf("short.pdf").raw);
				Assert.Contains("setting read-ahead to 30000", printed);
			}
		}

		[Fact]
		public void WidowsAreNotKeptForLinesWithImages()
		{
			using (Cli cli = new Cli())
			{
				File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "red.png"), cli.path("red.png"));
				string words = Pdf.numbered("word", 1, 33, " ");
				// A 100mm page minus two 10mm margins is about 226.8pt. The 190pt filler leaves
				// about 36.8pt, room for two 14.4pt lines.
				cli.write("widow.fo", Pdf.document("<fo:block-container height=\"190pt\"><fo:block>Filler</fo:block></fo:block-container>"
					+ "<fo:block font-size=\"12pt\" line-height=\"14.4pt\" widows=\"2\" orphans=\"2\"><fo:external-graphic src=\"url(red.png)\" content-height=\"8pt\"/> Image line " + words + "</fo:block>",
					"margin=\"10mm\"").Replace("page-height=\"297mm\"", "page-height=\"100mm\""));

				cli.run("widow.fo", "kept.pdf");
				Pdf kept = cli.pdf("kept.pdf");
				Assert.DoesNotContain("Image line", Pdf.textOf(kept.pageContents()[0]));
				// By default the image line is not left on page one: the paragraph starts on page
				// two.
				Assert.Contains("Image line", Pdf.textOf(kept.pageContents()[1]));

				cli.run("-disable-widows", "widow.fo", "split.pdf");
				// With -disable-widows, the image line stays on the first page.
				Assert.Contains("Image line", Pdf.textOf(cli.pdf("split.pdf").pageContents()[0]));
			}
		}

		[Fact]
		public void ImageQualityPngAsJpegAndTiffAsJpeg()
		{
			using (Cli cli = new Cli())
			{
				// The fixed seed makes the noise the same on each run. Noise hardly compresses, so
				// JPEG quality shows clearly in the stream size.
				Random random = new Random(1);
				using (Bitmap noise = new Bitmap(64, 64, PixelFormat.Format24bppRgb))
				{
					for (int y = 0; y < 64; y++)
					{
						for (int x = 0; x < 64; x++)
						{
							noise.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
						}
					}
					noise.Save(cli.path("noise.png"), ImageFormat.Png);
					noise.Save(cli.path("noise.tif"), ImageFormat.Tiff);
				}
				cli.write("png.fo", fo("<fo:block><fo:external-graphic src=\"url(noise.png)\"/></fo:block>"));
				cli.write("tif.fo", fo("<fo:block><fo:external-graphic src=\"url(noise.tif)\"/></fo:block>"));

				cli.run("png.fo", "best.pdf");
				Pdf best = cli.pdf("best.pdf");
				// A PNG is stored as JPEG (/DCTDecode) unless told otherwise.
				Assert.Contains("/DCTDecode", imageDictionary(best));
				cli.run("-quality", "10", "png.fo", "poor.pdf");
				Pdf poor = cli.pdf("poor.pdf");
				Assert.Contains("/DCTDecode", imageDictionary(poor));
				// At quality 10 the stream must be less than a third of the default's size.
				Assert.True(imageLength(poor) * 3 < imageLength(best), "quality 10 is not smaller than quality 100");

				cli.run("-storepngasjpeg", "false", "png.fo", "flate.pdf");
				Assert.DoesNotContain("/DCTDecode", imageDictionary(cli.pdf("flate.pdf")));

				cli.run("tif.fo", "tiff.pdf");
				// A TIFF is not stored as JPEG unless -tiff-as-jpeg is given.
				Assert.DoesNotContain("/DCTDecode", imageDictionary(cli.pdf("tiff.pdf")));
				cli.run("-tiff-as-jpeg", "tif.fo", "tiffjpeg.pdf");
				Assert.Contains("/DCTDecode", imageDictionary(cli.pdf("tiffjpeg.pdf")));
			}
		}

		[Fact]
		public void FontsAreEmbeddedWholeOrNotAtAll()
		{
			using (Cli cli = new Cli())
			{
				cli.write("ttf.fo", fo("<fo:block font-family=\"DejaVu Sans\">DejaVu text</fo:block>"));
				cli.run("ttf.fo", "subset.pdf");
				Pdf subset = cli.pdf("subset.pdf");
				cli.run("-nosubset", "ttf.fo", "whole.pdf");
				Pdf whole = cli.pdf("whole.pdf");
				cli.run("-noembed", "ttf.fo", "none.pdf");
				Pdf none = cli.pdf("none.pdf");

				Assert.Contains("/FontFile2", subset.raw);
				Assert.Contains("/FontFile2", whole.raw);
				Assert.DoesNotContain("/FontFile2", none.raw);
				// A subset font's name carries a tag ending in '+', as the PDF standard requires;
				// the whole font keeps its plain name.
				Assert.Matches(@"/BaseFont\s*/\S+\+DejaVuSans", subset.raw);
				Assert.Matches(@"/BaseFont\s*/DejaVuSans\b", whole.raw);
				// The whole-font file must be more than 20 times the subset file's size.
				Assert.True(whole.bytes.Length > 20 * subset.bytes.Length, "the whole font is not embedded");
			}
		}

		[Fact]
		public void WebTimeoutLimitsTheWaitForAnImage()
		{
			using (Cli cli = new Cli())
			{
				// Port 0 lets the system choose a free port, which is read back from the endpoint.
				TcpListener server = new TcpListener(IPAddress.Loopback, 0);
				server.Start();
				int port = ((IPEndPoint)server.LocalEndpoint).Port;
				// accepts the connection and never answers
				Thread accept = new Thread(() =>
				{
					try
					{
						using (TcpClient client = server.AcceptTcpClient())
						{
							// The connection is held open for 5 seconds, longer than the 4000ms
							// bound, so finishing in time shows that the 300ms timeout acted.
							Thread.Sleep(5000);
						}
					}
					catch (SocketException)
					{
					}
				});
				// A background thread cannot keep the test process alive.
				accept.IsBackground = true;
				accept.Start();
				try
				{
					cli.write("web.fo", fo("<fo:block>before<fo:external-graphic src=\"url(http://127.0.0.1:" + port + "/slow.png)\"/>after</fo:block>"));
					Stopwatch watch = Stopwatch.StartNew();
					string printed = cli.run("-webtimeout", "300", "web.fo", "web.pdf");
					Assert.True(watch.ElapsedMilliseconds < 4000, "the web request did not time out");
					Assert.Contains("Timeout is set to 300ms", printed);
					// The image is left out while the text around it is kept. Spaces are dropped
					// so only the order of the words is compared.
					Assert.Contains("beforeafter", cli.pdf("web.pdf").text().Replace(" ", ""));
				}
				finally
				{
					// Stopping frees the port. A SocketException from the pending AcceptTcpClient
					// is caught in the thread.
					server.Stop();
				}
			}
		}
	}
}
