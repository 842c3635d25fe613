using System.Drawing;

using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
	/// <summary>
	/// Loads a PNG image with transparency (an alpha channel or a tRNS chunk), which System.Drawing decodes as
	/// Format32bppArgb: the colour becomes 8 bit RGB predictor rows (LogicalImagePNG_Format32bppArgb) and the alpha a
	/// soft mask (LogicalImageSMask), the second image of the list. Transparency is kept, so it is never made a JPEG.
	/// </summary>
	internal class PNGImageLoader_Format32bppArgbLoader : VariableQualityImageLoader
	{
		public PNGImageLoader_Format32bppArgbLoader(byte[] data, string fileName) : base(data, fileName) { }

		public static bool supports(byte[] data)
		{
			return PNGImageLoader.hasTransparency(data);
		}

		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			LogicalImagePNG_Format32bppArgb image = new LogicalImagePNG_Format32bppArgb();
			int dpiX;
			int dpiY;
			using (Image decoded = BitmapConverter.decode(_data, 1))
			using (Bitmap bmp = BitmapConverter.toArgb(decoded, getDPI()))
			{
				_raw_alpha_bytes = new byte[bmp.Width * bmp.Height];
				PNGImageLoader.fillRGB(image, bmp, _raw_alpha_bytes);
				dpiX = (int)bmp.HorizontalResolution;
				dpiY = (int)bmp.VerticalResolution;
			}

			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();
			ret.Add(image);

			SMask_ImageLoader smask_loader = new SMask_ImageLoader(image, getFileName(), dpiX, dpiY, _raw_alpha_bytes);
			ExtendedList<LogicalImage> smaskList = smask_loader.Load(rc, containing_fo, false, 1);
			if (smaskList != null && smaskList.Count > 0)
			{
				LogicalImageSMask smask = (LogicalImageSMask)smaskList[0];
				image.setSMask(smask);
				ret.Add(smask);
			}
			return ret;
		}
	}
}
