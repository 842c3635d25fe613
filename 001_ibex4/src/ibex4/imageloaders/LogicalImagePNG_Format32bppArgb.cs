using System.Drawing.Imaging;

namespace ibex4.imageloaders
{
	/// <summary>
	/// A PNG image with transparency (alpha channel or tRNS): the colour is written as 8 bit RGB rows
	/// (flate, predictor rows) and the alpha as a soft mask (LogicalImageSMask).
	/// Written by ImageXObjectCreatorPNG_Format32bppArgb_Creator.
	/// </summary>
	internal class LogicalImagePNG_Format32bppArgb : LogicalImagePNG
	{
		public LogicalImagePNG_Format32bppArgb()
		{
			setPixelFormat(PixelFormat.Format32bppArgb);
			setPaletteUsed(false);
		}

		public override bool getUseTransparencyGroup()
		{
			return true;
		}
	}
}
