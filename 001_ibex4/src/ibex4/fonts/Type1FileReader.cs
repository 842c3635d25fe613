using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.fonts
{
	/// <summary>
	/// Reads a Type 1 font from its PFB (font program) and PFM (metrics) files and makes the
	/// logical font for it.
	/// </summary>
	internal class Type1FileReader
	{
		// the private use character that the symbol character set encodes as 0x41
		private const int SYMBOL_CHARACTER = 0xF041;

		private Type1FileInMemory _file;

		public Type1FileReader()
		{
		}

		public void load(RenderingContext rc, string file_name_pfb, string file_name_pfm)
		{
			_file = new Type1FileInMemory();
			_file.load(rc, file_name_pfb, file_name_pfm);
			// a font in the symbol character set is not in the Adobe standard Latin character set
			_file.setIsAdobeRoman(_file.translate(SYMBOL_CHARACTER) == 0);
		}

		public ILogicalFont makeUnicodeFont()
		{
			if (_file == null)
			{
				return null;
			}
			return new LogicalType1Font(_file);
		}
	}
}
