/*
 * A LengthPercentage that answers true when getAllowNone is asked. The optional refers-to argument
 * sets the percentage base.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class LengthPercentageNoneInherit : LengthPercentage
	{
		public LengthPercentageNoneInherit(RenderingContext rc) : base(rc)
		{
		}

		public LengthPercentageNoneInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc)
		{
			setRefersTo(refers);
		}

		override protected bool getAllowNone()
		{
			return true;
		}
	}
}
