using ibex4.logical;

namespace ibex4.imageloaders
{
	/// <summary>
	/// A PNG image written without decoding: the data is the zlib stream of the PNG's IDAT chunks (rows with their
	/// PNG filter bytes), which PDF reads with FlateDecode and predictor 15. Palette images carry the PLTE segment.
	/// Written by ImageXObjectCreatorPNG.
	/// </summary>
	internal class LogicalImagePNG : LogicalImage
	{
		private bool _paletteUsed;
		private byte[] _plte;

		public void setPaletteUsed(bool b)
		{
			_paletteUsed = b;
		}

		public bool getPaletteUsed()
		{
			return _paletteUsed;
		}

		/// <summary>
		/// the PLTE segment (red, green, blue for each entry)
		/// </summary>
		public void setColorData(byte[] plte)
		{
			_plte = plte;
		}

		public byte[] getColorData()
		{
			return _plte;
		}

		/// <summary>
		/// length in bytes of the PLTE segment, 3 a palette entry
		/// </summary>
		public int getPLTESegmentLength()
		{
			return _plte == null ? 0 : _plte.Length;
		}
	}
}
