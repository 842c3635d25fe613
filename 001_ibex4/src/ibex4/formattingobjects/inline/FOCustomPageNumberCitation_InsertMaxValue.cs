using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// FOCustomPageNumberCitation implements the ibex:custom-page-number-citation object.
	/// </summary>
	class FOCustomPageNumberCitation_InsertMaxValue : CustomPageNumberCitationBase
	{
		public FOCustomPageNumberCitation_InsertMaxValue(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// update the value of this thing with every ocurrance
		/// </summary>
		public override void updateDynamicContent(RenderingContext rc)
		{
			// Shows the max_value_written left by the current-value citations. That is 0 until one
			// has run, and the text is unchanged if there is no counter.
			var cn = rc.getCustomNumber(this);
            if (cn == null)
                return;
            setTextFromNumber(rc,cn.max_value_written);
        }
	}
}
