using ibex4.constants;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Automatically generated zero-width break when the unicode character U+200B is found
	/// </summary>
	internal class PCDATA_ZeroWidthSpace : PCDATA_ZeroWidthElement
	{
		/// <summary>
		/// Overrides nothing, so all behaviour, including whitespace status, comes from
		/// PCDATA_ZeroWidthElement.
		/// </summary>
		public PCDATA_ZeroWidthSpace( RenderingContext rc)
			: base( rc) {}
	}

}
