/*
 * Turns a page number into citation text using the number format registered for the page sequence
 * that the referenced id belongs to.
 */
using ibex4.destinations.pdf;
using ibex4.renderer;
using ibex4.bidi;
using ibex4.interfaces;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.inline
{
    class PageNumberCitationBase : FOBaseForNumbering, IsWordWhichShouldBeDeferred
	{
		public PageNumberCitationBase(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// The format defaults to "1" and is looked up by refid when rc is given. Each character of
		/// the formatted string is appended with the bidi type the resolver assigns to it.
		/// </summary>
		protected void setTextFromNumber(RenderingContext rc, string refid, int number)
		{
			string number_format = "1";

			if (rc != null)
				number_format = rc.getNumberFormatForPageSequence(refid);

			string smode = IntHelper.formatNumberMaybeRoman(rc, number_format, number);

			clearchars();
			BidiTypeResolver bidi_type_resolver = rc.getBidiTypeResolver();

			for (int i = 0; i < smode.Length; i++)
			{
				appendCharacter(smode[i], bidi_type_resolver.getType(smode[i]));
			}
		}

        /// <summary>
        /// Numbers are never whitespace
        /// </summary>
        public override bool getIsWhitespace()
        {
            return false;
        }
    }
}
