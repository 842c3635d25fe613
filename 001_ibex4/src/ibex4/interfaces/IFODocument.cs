using System;

namespace ibex4.interfaces
{
	internal interface IFODocument
	{
		void setBaseURI_XML(String value);
		void setBaseURI_XSL(String value);
		int getPageCount();

		/// <summary>
		/// Forces the generates PDF file to be a particular version,
		/// a version greater than that required by the features of the PDF
		/// </summary>
		/// <param name="value">e.g. 1.4</param>
		void ForcePDFVersion(String value);

		/// <summary>
		/// This sends a font held in memory into the document, so that the font
		/// is available without being looked up on the system.
		/// </summary>
		void loadFontFromMemory(String font_family, bool bold, bool italic, byte[] fontData);

		/// <summary>
		/// If the font is not found on the system, fall back on the alias.
		/// </summary>
		/// <param name="font_family">The name of the font as you refer to it in the fo: file</param>
		/// <param name="alias">In the event of the font not being found, the font to use instead</param>
		void setFontAlias(String font_family, String alias);

		/// <param name="font_family">The name of the font as you refer to it in the fo: file</param>
		void setNonRegistryFontIdentifier(String font_family, bool bold, bool italic, bool truetype, String identifier);
	}
}
