using ibex4.constants;

namespace ibex4.imageloaders
{
	/// <summary>
	/// A JPEG image: the JPEG file itself is the image data (DCTDecode), the colour space comes from the file's
	/// start-of-frame segment (gray, RGB or CMYK). Written by ImageXObjectCreatorJPEG.
	/// </summary>
	internal class LogicalImageJPEG : DotNetImage
	{
		/// <summary>
		/// true where the image must name its own device colour space (CMYK): ImageXObjectCreatorJPEG then writes
		/// /DeviceCMYK, where RGB images take the document's default colour space and gray ones /DeviceGray.
		/// </summary>
		public bool getPaletteUsed()
		{
			return getColorSpace() == eColorSpace.DEVICECMYK;
		}

		/// <summary>
		/// true where the image holds colour, as the loader found it from the file (setIsColor / setColorSpace).
		/// </summary>
		public new bool getColorUsed()
		{
			return base.getColorUsed() || getIsColor() || getColorSpace() == eColorSpace.DEVICERGB || getColorSpace() == eColorSpace.DEVICECMYK;
		}
	}
}
