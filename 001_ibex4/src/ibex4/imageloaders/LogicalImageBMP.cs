namespace ibex4.imageloaders
{
	/// <summary>
	/// A BMP image, decoded to 8 bit RGB samples (flate). Written by ImageXObjectCreatorBMP.
	/// </summary>
	internal class LogicalImageBMP : DotNetImage
	{
		private bool _paletteUsed;

		public void setPaletteUsed(bool b)
		{
			_paletteUsed = b;
		}

		public bool getPaletteUsed()
		{
			return _paletteUsed;
		}
	}
}
