using ibex4.constants;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Automatically generated zero-width element for a word joiner, which is not whitespace
	/// </summary>
	internal class PCDATA_WordJoiner : PCDATA_ZeroWidthElement
	{
		public PCDATA_WordJoiner( RenderingContext rc)
			: base( rc) {}

		/// <summary>
		/// Always false: a word joiner has zero width but must not be handled as whitespace.
		/// </summary>
		public override bool getIsWhitespace()
		{
			return false;
		}

	}

}
