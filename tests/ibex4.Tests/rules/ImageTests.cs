using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests.rules
{
	/// <summary>images of each kind, made here with System.Drawing, as image XObjects</summary>
	public class ImageTests
	{
		/// <summary>
		/// red wraps every 256: x = 7 gives 280 % 256 = 24, so the pattern stays a valid byte for
		/// any width
		/// </summary>
		private static int red(int x, int y) { return (x * 40) % 256; }
		private static int green(int x, int y) { return (y * 60) % 256; }
		/// <summary>
		/// alpha rises from 55 at x = 0 to 255 at x = width - 1 (width 7, x = 3: 55 + 600 / 6 =
		/// 155); width must be at least 2, or this divides by zero
		/// </summary>
		private static int alpha(int x, int width) { return 55 + x * 200 / (width - 1); }

		/// <summary>
		/// draws the red/green pattern with blue fixed at 128 and saves it in the given format, so
		/// every kind of file carries the same samples
		/// </summary>
		private static string make(string dir, string name, int width, int height, ImageFormat format, PixelFormat pixels, bool withAlpha)
		{
			string path = Path.Combine(dir, name);
			using (Bitmap bmp = new Bitmap(width, height, pixels))
			{
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						// fully opaque unless withAlpha, so only the PNG needs a soft mask
						bmp.SetPixel(x, y, Color.FromArgb(withAlpha ? alpha(x, width) : 255, red(x, y), green(x, y), 128));
					}
				}
				bmp.Save(path, format);
			}
			return path;
		}

		private class Image
		{
			public string dictionary;
			public byte[] data;
			public int number;
		}

		/// <summary>the image XObjects by object number</summary>
		private static Dictionary<int, Image> images(Pdf pdf)
		{
			Dictionary<int, Image> result = new Dictionary<int, Image>();
			foreach (PdfStreams.Entry e in PdfStreams.all(pdf))
			{
				if (e.dictionary.Contains("/Subtype /Image"))
				{
					int at = pdf.raw.IndexOf(e.dictionary);
					// the pattern is anchored at the end of the text before the dictionary, so it
					// reads the "n 0 obj <<" that opens this object; only generation 0 is matched
					Match obj = Regex.Match(pdf.raw.Substring(0, at), @"(\d+) 0 obj\s*<<\s*$");
					// whitespace is collapsed to single spaces so the assertions can match the
					// keys with single spaces between them
					Image i = new Image { dictionary = Regex.Replace(e.dictionary, @"\s+", " "), data = e.data, number = int.Parse(obj.Groups[1].Value) };
					result[i.number] = i;
				}
			}
			return result;
		}

		/// <summary>undoes the PNG row filters (predictor 15) of rows of the given width in bytes</summary>
		private static byte[] unfilter(byte[] data, int rowBytes, int bpp)
		{
			// each row is one filter-type byte followed by rowBytes bytes; a trailing partial row
			// is dropped
			int rows = data.Length / (rowBytes + 1);
			byte[] result = new byte[rows * rowBytes];
			for (int r = 0; r < rows; r++)
			{
				int filter = data[r * (rowBytes + 1)];
				for (int i = 0; i < rowBytes; i++)
				{
					int raw = data[r * (rowBytes + 1) + 1 + i];
					// a is the byte bpp back in this row, b the one above, c the one above-left;
					// each is 0 outside the image
					int a = i >= bpp ? result[r * rowBytes + i - bpp] : 0;
					int b = r > 0 ? result[(r - 1) * rowBytes + i] : 0;
					int c = i >= bpp && r > 0 ? result[(r - 1) * rowBytes + i - bpp] : 0;
					int p = a + b - c;
					int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
					int predicted;
					if (filter == 0)
					{
						predicted = 0;
					}
					else if (filter == 1)
					{
						predicted = a;
					}
					else if (filter == 2)
					{
						predicted = b;
					}
					else if (filter == 3)
					{
						// the average is rounded down, as PNG's Average filter does
						predicted = (a + b) / 2;
					}
					else
					{
						// Paeth: whichever of a, b, c is nearest a + b - c, ties going to a, then
						// b
						predicted = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
					}
					// the cast wraps modulo 256, which is how PNG adds the prediction back
					result[r * rowBytes + i] = (byte)(raw + predicted);
				}
			}
			return result;
		}

		/// <summary>the samples of a non-interlaced 8-bit PNG file, read from its IDAT chunks</summary>
		private static byte[] pngSamples(string path, int rowBytes)
		{
			byte[] file = File.ReadAllBytes(path);
			MemoryStream idat = new MemoryStream();
			// chunks start after the 8-byte signature; each is a 4-byte big-endian length, a
			// 4-byte type, its data and a 4-byte CRC, hence 12 + length
			for (int at = 8; at < file.Length;)
			{
				int length = (file[at] << 24) | (file[at + 1] << 16) | (file[at + 2] << 8) | file[at + 3];
				string type = System.Text.Encoding.ASCII.GetString(file, at + 4, 4);
				if (type == "IDAT")
				{
					// the zlib stream may be split over several IDAT chunks, so all of them are
					// joined before inflating
					idat.Write(file, at + 8, length);
				}
				at += 12 + length;
			}
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(new MemoryStream(idat.ToArray()), System.IO.Compression.CompressionMode.Decompress))
			{
				MemoryStream raw = new MemoryStream();
				z.CopyTo(raw);
				// bytes per pixel is taken as rowBytes / 7, which holds only for rows 7 pixels
				// wide: 28 / 7 = 4 for RGBA
				return unfilter(raw.ToArray(), rowBytes, rowBytes / 7);
			}
		}

		/// <summary>
		/// the samples must be 8-bit RGB, top row first, 3 bytes per pixel, blue always 128
		/// </summary>
		private static void assertSamples(byte[] samples, int width, int height)
		{
			Assert.Equal(width * height * 3, samples.Length);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					int at = (y * width + x) * 3;
					Assert.Equal(red(x, y), samples[at]);
					Assert.Equal(green(x, y), samples[at + 1]);
					Assert.Equal(128, samples[at + 2]);
				}
			}
		}

		[Fact]
		public void ImagesOfEachKindBecomeXObjectsWithTheirSizeFilterAndColourSpace()
		{
			// a fresh directory per run keeps parallel runs apart; the finally removes it whatever
			// fails
			string dir = Path.Combine(Path.GetTempPath(), "ibex-images-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				string flow = "";
				// each file gets its own width and height so its dictionary tells it apart from
				// the others
				foreach (string f in new[] {
					make(dir, "a.png", 7, 5, ImageFormat.Png, PixelFormat.Format32bppArgb, true),
					make(dir, "b.jpg", 9, 6, ImageFormat.Jpeg, PixelFormat.Format24bppRgb, false),
					make(dir, "c.gif", 11, 4, ImageFormat.Gif, PixelFormat.Format24bppRgb, false),
					make(dir, "d.bmp", 13, 3, ImageFormat.Bmp, PixelFormat.Format24bppRgb, false),
					make(dir, "e.tif", 15, 2, ImageFormat.Tiff, PixelFormat.Format24bppRgb, false) })
				{
					flow += "<fo:block><fo:external-graphic src=\"url(" + f + ")\"/></fo:block>";
				}
				Pdf pdf = Pdf.fromFO(Pdf.document(flow));
				Dictionary<int, Image> all = images(pdf);

				// the images drawn by the page (soft masks are reached through their image)
				List<Image> drawn = new List<Image>();
				foreach (Image i in all.Values)
				{
					// a soft mask is DeviceGray with no /SMask of its own; anything else is an
					// image the page draws
					if (!Regex.IsMatch(i.dictionary, @"/ColorSpace /DeviceGray") || i.dictionary.Contains("/SMask"))
					{
						drawn.Add(i);
					}
				}
				// the indexes below assume the object numbers follow the order of the blocks: PNG,
				// JPEG, GIF, BMP, TIFF
				drawn.Sort((a, b) => a.number.CompareTo(b.number));
				Assert.Equal(5, drawn.Count);
				string rgb = @"/ColorSpace (\[/ICCBased \d+ 0 R ?\]|/DeviceRGB)";

				// PNG with alpha: its samples in RGB, its alpha in a soft mask of the same size
				Image png = drawn[0];
				Assert.Matches(@"/Width 7 /Height 5 /BitsPerComponent 8 /Filter /FlateDecode", png.dictionary);
				Assert.Matches(rgb, png.dictionary);
				// the predictor is optional; without it the inflated data are the samples
				// themselves
				Match predictor = Regex.Match(png.dictionary, @"/Predictor (\d+) /Columns 7");
				// compared with the file's own samples (its IDAT chunks: 8-bit RGBA rows): the alpha goes
				// to the soft mask exactly; System.Drawing holds translucent pixels premultiplied by alpha,
				// so a colour read through it may be off by the rounding of that product (255 / 2 alpha, plus one)
				byte[] rgba = pngSamples(Path.Combine(dir, "a.png"), 7 * 4);
				// 21 = 7 pixels x 3 RGB bytes, 3 bytes per pixel
				byte[] colours = predictor.Success ? unfilter(png.data, 21, 3) : png.data;
				Image mask = all[int.Parse(Regex.Match(png.dictionary, @"/SMask (\d+) 0 R").Groups[1].Value)];
				Assert.Matches(@"/Width 7 /Height 5 /BitsPerComponent 8 /Filter /FlateDecode /ColorSpace /DeviceGray", mask.dictionary);
				Assert.Equal(7 * 5 * 3, colours.Length);
				Assert.Equal(7 * 5, mask.data.Length);
				for (int i = 0; i < 7 * 5; i++)
				{
					// alpha is at least 55 here, so this never divides by zero: alpha 55 gives 255
					// / 110 + 1 = 3, alpha 255 gives 1
					int tolerance = 255 / (2 * rgba[i * 4 + 3]) + 1;
					for (int c = 0; c < 3; c++)
					{
						Assert.InRange(colours[i * 3 + c], rgba[i * 4 + c] - tolerance, rgba[i * 4 + c] + tolerance);
					}
					// checks the file itself carries the alpha ramp of its column before comparing
					// the mask with it
					Assert.Equal(alpha(i % 7, 7), rgba[i * 4 + 3]);
					Assert.Equal(rgba[i * 4 + 3], mask.data[i]);
				}

				// JPEG: its own data, DCT-encoded
				Assert.Matches(@"/Width 9 /Height 6 /BitsPerComponent 8 /Filter /DCTDecode", drawn[1].dictionary);
				Assert.Matches(rgb, drawn[1].dictionary);
				// the JPEG file is embedded byte for byte, not re-encoded
				Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "b.jpg")), drawn[1].data);

				// GIF: palette colours as RGB samples
				Assert.Matches(@"/Width 11 /Height 4 /BitsPerComponent 8 /Filter /FlateDecode", drawn[2].dictionary);
				Assert.Matches(rgb, drawn[2].dictionary);
				// 11 x 4 pixels x 3 bytes = 132, with no predictor bytes
				Assert.Equal(11 * 4 * 3, drawn[2].data.Length);
				Match gifMask = Regex.Match(drawn[2].dictionary, @"/SMask (\d+) 0 R");
				// a mask is allowed, but then every alpha must be 255
				if (gifMask.Success)
				{
					// no colour of the GIF is transparent
					Assert.All(all[int.Parse(gifMask.Groups[1].Value)].data, b => Assert.Equal(255, b));
				}

				// BMP: rows top down
				Assert.Matches(@"/Width 13 /Height 3 /BitsPerComponent 8 /Filter /FlateDecode", drawn[3].dictionary);
				Assert.Matches(rgb, drawn[3].dictionary);
				// BMP files store rows bottom up, so matching the pattern row by row shows they
				// were turned top down
				assertSamples(drawn[3].data, 13, 3);

				// TIFF: written as PNG (the default of TIFFAsJPEGNotPNG), lossless
				Assert.Matches(@"/Width 15 /Height 2 /BitsPerComponent 8 /Filter /FlateDecode", drawn[4].dictionary);
				Assert.Matches(rgb, drawn[4].dictionary);
				predictor = Regex.Match(drawn[4].dictionary, @"/Predictor (\d+) /Columns 15");
				// 45 = 15 pixels x 3 bytes
				assertSamples(predictor.Success ? unfilter(drawn[4].data, 45, 3) : drawn[4].data, 15, 2);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		private static readonly string RED = Path.Combine(AppContext.BaseDirectory, "data", "red.png");

		/// <summary>the placements (w 0 0 h x y cm) of the images drawn on the page</summary>
		private static MatchCollection draws(Pdf pdf)
		{
			// groups 1 to 4 are width, height, x and y of each placement immediately followed by a
			// Do
			return Regex.Matches(string.Join("\n", pdf.streams()), @"([\d.]+) 0 0 ([\d.]+) ([\d.]+) ([\d.]+) cm\s*/\w+ Do");
		}

		private static double num(Match m, int group)
		{
			// invariant culture so the "." in PDF numbers parses on any machine
			return double.Parse(m.Groups[group].Value, System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void BackgroundImageOfABlockOfWordsIsDrawnOnceByTheBlock()
		{
			// one draw for the whole block, not one per word or line
			Assert.Single(draws(Pdf.fromFO(Pdf.document("<fo:block background-image=\"url(" + RED + ")\" background-repeat=\"no-repeat\">one two three four</fo:block>"))));
		}

		[Fact]
		public void BackgroundImageAtRightBottomOrAPercentageLiesThatFarIntoTheSpaceLeft()
		{
			string container = "<fo:block-container height=\"100pt\" background-image=\"url(" + RED + ")\" background-repeat=\"no-repeat\" "
				+ "background-position-horizontal=\"{0}\" background-position-vertical=\"{1}\" border=\"{2}pt solid\"><fo:block/></fo:block-container>";
			MatchCollection m = draws(Pdf.fromFO(Pdf.document(string.Format(container, "right", "bottom", 2) + string.Format(container, "25%", "75%", 0))));
			Assert.Equal(2, m.Count);
			// left is the 20mm margin in points (56.693); right and top are measured from an A4
			// page of 595.276 x 841.89
			double w = num(m[0], 1), h = num(m[0], 2), left = 20 * 72 / 25.4, right = 595.276 - left, top = 841.89 - left;
			// the first against the bottom right corner inside its border, the second a quarter across and three quarters down the space the image leaves
			double[] expected = { right - w, top - 102, left + (right - left - w) / 4, top - 104 - (100 - h) * 3 / 4 - h };
			for (int i = 0; i < 4; i++)
			{
				// i / 2 picks the placement, i % 2 picks x (group 3) or y (group 4); each must be
				// within 0.1pt
				Assert.InRange(num(m[i / 2], 3 + i % 2), expected[i] - 0.1, expected[i] + 0.1);
			}
		}

		[Fact]
		public void BackgroundImageOfNoWidthOrHeightRepeatedThatWayIsDrawnOnce()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ibex-images-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				string wide = Path.Combine(dir, "wide.svg");
				string tall = Path.Combine(dir, "tall.svg");
				// a width or height of 0.0001 gives a tile that barely advances when repeated in
				// that direction
				File.WriteAllText(wide, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"0.0001\" height=\"10\"/>");
				File.WriteAllText(tall, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"10\" height=\"0.0001\"/>");
				string fo = Pdf.document("<fo:block background-image=\"url(" + wide + ")\" background-repeat=\"repeat-x\">no width</fo:block>"
					+ "<fo:block background-image=\"url(" + tall + ")\" background-repeat=\"repeat-y\">no height</fo:block>");
				// an image that does not advance the tiling is drawn once, and formatting ends
				Task<Pdf> run = Task.Run(() => Pdf.fromFO(fo));
				Assert.True(run.Wait(60000), "formatting did not end");
				Assert.Equal(2, draws(run.Result).Count);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void BackgroundImageOfAnInlineIsDrawnBehindItsWordsOnEachOfItsLines()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block>one <fo:inline background-image=\"url(" + RED + ")\" background-repeat=\"no-repeat\" "
				+ "background-position-horizontal=\"right\">two three four five six seven eight nine ten eleven twelve thirteen fourteen fifteen sixteen</fo:inline> end</fo:block>"));
			// each clip is "x y w -h re"; group 1 is the x and group 2 the width of the rectangle
			// of one line
			MatchCollection clips = Regex.Matches(string.Join("\n", pdf.streams()), @"([\d.]+) [\d.]+ ([\d.]+) -[\d.]+ re 0 w W n");
			MatchCollection images = draws(pdf);
			// on each of the inline's two lines the image lies at the end of the rectangle that the inline's words fill
			Assert.Equal(2, clips.Count);
			Assert.Equal(2, images.Count);
			for (int i = 0; i < 2; i++)
			{
				double end = num(clips[i], 1) + num(clips[i], 2);
				// with background-position-horizontal right, the image's x plus its width must
				// equal the clip's right edge
				Assert.InRange(num(images[i], 3) + num(images[i], 1), end - 0.1, end + 0.1);
			}
		}
	}
}
