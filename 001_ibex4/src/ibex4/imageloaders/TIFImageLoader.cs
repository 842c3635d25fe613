using System.Drawing;

using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
	/// <summary>
	/// Loads a TIFF image (the page given by ibex:page for multi-page files). PDF has no TIFF image, so the decoded
	/// image is written as a JPEG (at Settings.ImageQuality) where Settings.TIFFAsJPEGNotPNG is set, and otherwise
	/// losslessly as PNG-style RGB rows (LogicalImagePNG, or LogicalImagePNG_Format32bppArgb with a soft mask where it has transparency).
	/// </summary>
	internal class TIFImageLoader : VariableQualityImageLoader
	{
		private static readonly byte[] INTEL = new byte[] { 0x49, 0x49, 0x2A, 0x00 }; // "II*\0"
		private static readonly byte[] MOTOROLA = new byte[] { 0x4D, 0x4D, 0x00, 0x2A }; // "MM\0*"

		public TIFImageLoader(byte[] data, string fileName) : base(data, fileName) { }

		public static bool supports(byte[] data)
		{
			return data != null && data.Length >= 8 && (partialMatch(INTEL, data) || partialMatch(MOTOROLA, data));
		}

		public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
		{
			bool asJPEG = rc != null && rc.Settings != null && rc.Settings.TIFFAsJPEGNotPNG;
			ExtendedList<LogicalImage> ret = new ExtendedList<LogicalImage>();

			using (Image decoded = BitmapConverter.decode(_data, selectedPage))
			using (Bitmap argb = BitmapConverter.toArgb(decoded, getDPI()))
			{
				if (asJPEG)
				{
					using (Bitmap rgb = BitmapConverter.toRgbOnWhite(argb))
					{
						ret.Add(BitmapConverter.makeJPEG(rgb, resample(rc, rgb)));
					}
					return ret;
				}

				if (BitmapConverter.hasTransparency(argb))
				{
					LogicalImagePNG_Format32bppArgb image = new LogicalImagePNG_Format32bppArgb();
					_raw_alpha_bytes = new byte[argb.Width * argb.Height];
					PNGImageLoader.fillRGB(image, argb, _raw_alpha_bytes);
					ret.Add(image);

					SMask_ImageLoader smask_loader = new SMask_ImageLoader(image, getFileName(), (int)argb.HorizontalResolution, (int)argb.VerticalResolution, _raw_alpha_bytes);
					ExtendedList<LogicalImage> smaskList = smask_loader.Load(rc, containing_fo, false, 1);
					if (smaskList != null && smaskList.Count > 0)
					{
						LogicalImageSMask smask = (LogicalImageSMask)smaskList[0];
						image.setSMask(smask);
						ret.Add(smask);
					}
				}
				else
				{
					LogicalImagePNG image = new LogicalImagePNG();
					PNGImageLoader.fillRGB(image, argb, null);
					ret.Add(image);
				}
			}
			return ret;
		}
	}
}
