/*
 * Decodes a BMP image through System.Drawing and copies it as 32 bit ARGB, resized when a DPI is
 * given. It then pulls 8 bit RGB samples from that copy, with transparent pixels blended onto
 * white. When every pixel has equal red, green and blue, the samples are reduced to one gray byte
 * per pixel. The result is flate compressed into a single LogicalImageBMP.
 */
using System.Drawing;
using System.Drawing.Imaging;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
	/// <summary>
	/// Loads a Windows bitmap (BMP) image: System.Drawing decodes it and it is written as 8 bit RGB samples, flate
	/// compressed (LogicalImageBMP), or gray samples where every pixel is gray.
	/// </summary>
	internal class BMPImageLoader : VariableQualityImageLoader
	{
		private static readonly byte[] MN = new byte[] { (byte)'B', (byte)'M' };

		public BMPImageLoader(byte[] data, string fileName) : base(data, fileName) { }

		public static bool supports(byte[] data)
		{
			// Requires more bytes than the 14-byte BMP file header, plus the leading BM signature.
			return data != null && data.Length > 14 && partialMatch(MN, data);
		}

		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			LogicalImageBMP image = new LogicalImageBMP();
			// Page 1 is always decoded, so only the first frame is used.
			using (Image decoded = BitmapConverter.decode(_data, 1))
			using (Bitmap bmp = BitmapConverter.toArgb(decoded, getDPI()))
			{
				image.setHeightPixels(bmp.Height, bmp.VerticalResolution);
				image.setWidthPixels(bmp.Width, bmp.HorizontalResolution);
				image.setWidth(bmp.Width);
				image.setHeight(bmp.Height);

				byte[] rgb = BitmapConverter.rgbSamples(bmp, false, null);
				bool gray = true;
				// Stops at the first pixel whose three samples differ; an image with no pixels
				// counts as gray.
				for (int i = 0; i < rgb.Length && gray; i += 3)
				{
					gray = rgb[i] == rgb[i + 1] && rgb[i] == rgb[i + 2];
				}

				byte[] samples = rgb;
				if (gray)
				{
					// For example, the samples 80,80,80 become the single byte 80, the red sample
					// of that pixel.
					samples = new byte[rgb.Length / 3];
					for (int i = 0; i < samples.Length; i++)
					{
						samples[i] = rgb[i * 3];
					}
					image.setPixelFormat(PixelFormat.Format8bppIndexed);
					image.setIsGrayScale(true);
					image.setIsColor(false);
					image.setColorUsed(false);
				}
				else
				{
					image.setPixelFormat(PixelFormat.Format24bppRgb);
					image.setIsColor(true);
					image.setColorUsed(true);
				}
				image.setPaletteUsed(false);
				image.setData(ibex4.destinations.pdf.Flate.compress(samples));
				image.setFilter(eImageFilter.FLATEDECODE);
			}

			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();
			ret.Add(image);
			return ret;
		}
	}
}
