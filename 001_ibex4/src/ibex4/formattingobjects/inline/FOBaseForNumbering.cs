using ibex4.bidi;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.utils.helpers;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// FOBaseForNumbering is the base class for objects which
	/// produce numbers - i.e. page-number, page-number-citation
	/// and custom-page-number-citation
	/// </summary>
	abstract class FOBaseForNumbering : PCDATA, AnObjectNeedingNumberFormats
	{
		/// <summary>
		/// Text is unknown until a page number is known, so the object starts out dynamic.
		/// </summary>
		public FOBaseForNumbering(RenderingContext rc) : base(rc)
		{
			setHasDynamicContent(true);
		}

		public FOBaseForNumbering(RenderingContext rc, float fontSize, LogicalPage page) : base(rc,fontSize,page)
		{
			setHasDynamicContent(true);
		}

		/// <summary>
		/// Numbers are never whitespace
		/// </summary>
		public override bool getIsWhitespace()
		{
			return false;
		}

		/// <summary>
		/// setTextFromNumber
		/// </summary>
		protected void setTextFromNumber(RenderingContext rc, int number)
		{
			// Format precedence: the object's own format, then the containing page sequence's
			// format, then "1".
			string number_format = "1";

			if (GetHasProperty(Ids.FORMAT))
				number_format = get(Ids.FORMAT).getString(this);
			else
			{
				FOPageSequence fos = getContainingPageSequence();
				if (fos != null)
					number_format = fos.get(Ids.FORMAT).getString(fos);
			}
			string smode = IntHelper.formatNumberMaybeRoman(rc, number_format, number);
			setTextFromNumber(smode);
		}

		public void resolve(RenderingContext rc, int logicalPageNumber)
		{
			// Sets the final text and clears the dynamic flag, marking this number as settled.
			setTextFromNumber(rc,logicalPageNumber);
			setHasDynamicContent(false);
		}


		public override void updateDynamicContent(RenderingContext rc)
		{
			LogicalPage page = getContainingPage();
			// With no containing page the current text is kept.
			if (page != null)
			{
				setTextFromNumber(rc,page.getPageNumberLogical());
			}
		}

		/// <summary>
		/// setTextFromNumber
		/// </summary>
		protected void setTextFromNumber(string number)
		{
			// A null string leaves the existing text untouched.
			if (number == null)
				return;
            BidiTypeResolver bidi_type_resolver = new BidiTypeResolver();
            // Old characters are cleared first so a new number replaces the text rather than
            // adding to it. One bidi resolver is shared across all characters of the number.
            clearchars();
			for (int i = 0; i < StringHelper.length(number); i++)
			{
				appendCharacter(number[i], bidi_type_resolver);
			}
		}

		/// <summary>
		/// Return false as this is not whitespace
		/// </summary>
		public override bool getNaturalLanguageBreaksKeepWithNext()
		{
			return false;
		}

		/// <summary>
		/// Return false as this is not whitespace
		/// </summary>
		public override bool getNaturalLanguageBreaksKeepWithPrev()
		{
			return false;
		}
	}
}
