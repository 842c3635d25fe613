using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using ibex4.constants;

namespace ibex4.imageloaders
{
	/// <summary>
	/// Turns an image that System.Drawing decoded into the sample bytes the PDF image XObjects take:
	/// 8 bit RGB samples (optionally each row led by a PNG "None" filter byte, for predictor 15),
	/// the alpha samples for a soft mask, a resized copy at a user DPI, a JPEG encoding.
	/// </summary>
	internal static class BitmapConverter
	{
		/// <summary>
		/// Decodes image data, selecting frame (page) <paramref name="page"/> (1 based) of a multi-page image.
		/// </summary>
		public static Image decode(byte[] data, int page)
		{
			MemoryStream ms = new MemoryStream(data, 0, data.Length);
			Image image = Image.FromStream(ms);
			if (page > 1)
			{
				try
				{
					int frames = image.GetFrameCount(FrameDimension.Page);
					if (page <= frames)
					{
						image.SelectActiveFrame(FrameDimension.Page, page - 1);
					}
					else
					{
						ibex4.logging.Logger.getLogger().warning("image has " + frames + " pages, cannot select page " + page);
					}
				}
				catch (Exception ex)
				{
					ibex4.logging.Logger.getLogger().warning("cannot select page " + page + " of image: " + ex.Message);
				}
			}
			return image;
		}

		/// <summary>
		/// A 32 bit ARGB copy of the image, resized where <paramref name="dpi"/> is positive so that it has that many pixels an inch.
		/// </summary>
		public static Bitmap toArgb(Image image, int dpi)
		{
			int w = image.Width;
			int h = image.Height;
			float hres = image.HorizontalResolution;
			float vres = image.VerticalResolution;
			if (dpi > 0 && hres > 0 && vres > 0)
			{
				w = Math.Max(1, (int)(dpi * image.Width / hres));
				h = Math.Max(1, (int)(dpi * image.Height / vres));
				hres = dpi;
				vres = dpi;
			}
			Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
			if (hres > 0 && vres > 0)
			{
				bmp.SetResolution(hres, vres);
			}
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.Transparent);
				g.DrawImage(image, new Rectangle(0, 0, w, h), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
			}
			return bmp;
		}

		/// <summary>
		/// The ARGB pixels of a 32 bit ARGB bitmap, as bytes in memory order (blue, green, red, alpha).
		/// </summary>
		private static byte[] argbBytes(Bitmap bmp, out int stride)
		{
			Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
			BitmapData bd = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				stride = Math.Abs(bd.Stride);
				byte[] bytes = new byte[stride * bmp.Height];
				Marshal.Copy(bd.Scan0, bytes, 0, bytes.Length);
				return bytes;
			}
			finally
			{
				bmp.UnlockBits(bd);
			}
		}

		/// <summary>
		/// 8 bit RGB samples of the bitmap, row after row. Where <paramref name="predictorRows"/> each row is led by
		/// a 0 (PNG filter None) byte. Where <paramref name="alpha"/> is given it receives one alpha byte a pixel and
		/// the colour is left as it is; otherwise transparent pixels are blended onto white.
		/// </summary>
		public static byte[] rgbSamples(Bitmap bmp, bool predictorRows, byte[] alpha)
		{
			int stride;
			byte[] src = argbBytes(bmp, out stride);
			int w = bmp.Width;
			int h = bmp.Height;
			int rowLength = w * 3 + (predictorRows ? 1 : 0);
			byte[] ret = new byte[rowLength * h];
			int k = 0;
			int a_ix = 0;
			for (int row = 0; row < h; row++)
			{
				if (predictorRows)
				{
					ret[k++] = 0;
				}
				int s = row * stride;
				for (int col = 0; col < w; col++)
				{
					int b = src[s++];
					int g = src[s++];
					int r = src[s++];
					int a = src[s++];
					if (alpha != null)
					{
						alpha[a_ix++] = (byte)a;
					}
					else if (a != 255)
					{
						r = (r * a + 255 * (255 - a)) / 255;
						g = (g * a + 255 * (255 - a)) / 255;
						b = (b * a + 255 * (255 - a)) / 255;
					}
					ret[k++] = (byte)r;
					ret[k++] = (byte)g;
					ret[k++] = (byte)b;
				}
			}
			return ret;
		}

		/// <summary>
		/// true where some pixel of the bitmap is not fully opaque
		/// </summary>
		public static bool hasTransparency(Bitmap bmp)
		{
			int stride;
			byte[] src = argbBytes(bmp, out stride);
			for (int row = 0; row < bmp.Height; row++)
			{
				int s = row * stride + 3;
				for (int col = 0; col < bmp.Width; col++, s += 4)
				{
					if (src[s] != 255)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A 24 bit RGB copy of the bitmap, transparent pixels blended onto white (JPEG has no alpha).
		/// </summary>
		public static Bitmap toRgbOnWhite(Bitmap bmp)
		{
			Bitmap rgb = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);
			if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
			{
				rgb.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
			}
			using (Graphics g = Graphics.FromImage(rgb))
			{
				g.Clear(Color.White);
				g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
			}
			return rgb;
		}

		/// <summary>
		/// A JPEG image of the bitmap, from its JPEG encoding <paramref name="jpeg"/>.
		/// </summary>
		public static LogicalImageJPEG makeJPEG(Bitmap rgb, byte[] jpeg)
		{
			LogicalImageJPEG image = new LogicalImageJPEG();
			image.setHeightPixels(rgb.Height, rgb.VerticalResolution);
			image.setWidthPixels(rgb.Width, rgb.HorizontalResolution);
			image.setPixelFormat(PixelFormat.Format24bppRgb);
			image.setFilter(eImageFilter.DCTDECODE);
			image.setIsColor(true);
			image.setIsGrayScale(false);
			image.setColorSpace(eColorSpace.DEVICERGB);
			image.setData(jpeg);
			return image;
		}
	}
}
