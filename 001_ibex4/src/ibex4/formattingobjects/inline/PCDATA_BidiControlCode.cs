using ibex4.constants;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Automatically generated zero-width element for a bidi control character
	/// </summary>
	internal class PCDATA_BidiControlCode: PCDATA_ZeroWidthElement
	{
		public PCDATA_BidiControlCode( RenderingContext rc)
			: base( rc) {}


		/// <summary>
		/// Always true, so the text holding this zero-width element still asks for bidi or shaping
		/// processing.
		/// </summary>
		public override bool getRequiresBidiOrShaping()
		{
			return true;
		}

		public override bool getIsWhitespace()
		{
			return false;
		}

	}

}
