using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// IbexCustomPageNumberCitation is the base class for the two varieties
	/// of custopm page number citations, i.e. the one which increments and the
	/// one which outputs a max value
	/// </summary>
	abstract class CustomPageNumberCitationBase : PageNumberCitationBase, IsWordWhichShouldBeDeferred
	{
		public CustomPageNumberCitationBase(RenderingContext rc) : base(rc)
		{
			// Tells the context that custom numbers are in use.
			rc.setCustomNumbersUsed(true);
			// This area should never be resolved
			setHasDynamicContent(false);

			// Set its initial text to the maximum value that can be represented
			string s = "9999";
			// Any existing characters are cleared so the text is exactly these four digits.
			// Measurement then uses a four-digit width until updateDynamicContent replaces it.
			clearchars();
			var bidi_type_resolver = rc.getBidiTypeResolver();
            for (int i = 0; i < s.Length; i++)
            {
                appendCharacter(s[i], bidi_type_resolver);
            }
        }
    }
}
