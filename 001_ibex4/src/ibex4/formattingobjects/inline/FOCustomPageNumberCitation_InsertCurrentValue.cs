using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// FOCustomPageNumberCitation implements the ibex:custom-page-number-citation object.
	/// </summary>
	class FOCustomPageNumberCitation_InsertCurrentValue : CustomPageNumberCitationBase
	{
		public FOCustomPageNumberCitation_InsertCurrentValue(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// update the value of this thing with every ocurrance
		/// </summary>
		public override void updateDynamicContent(RenderingContext rc)
		{
            // With no counter for this citation the text is left as it was.
            CustomNumber cn = rc.getCustomNumber(this);
            if (cn == null)
                return;
            // Order matters. pre_increment applies before display, post_increment after, and
            // max_value_written records the displayed value. E.g. value 3 with both flags shows 4,
            // records 4 and leaves 5.
            if (cn.pre_increment)
            {
                cn.value++;
            }
            setTextFromNumber(rc, cn.value);
            cn.max_value_written = cn.value;
            if (cn.post_increment)
            {
                cn.value++;
            }
		}
	}
}
