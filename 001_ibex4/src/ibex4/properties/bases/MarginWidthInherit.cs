/*
 * Margin property whose percentages always resolve against the content width of the containing
 * block. This holds whatever refers-to value the constructor received.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class MarginWidthInherit : LengthPercentageAutoInherit
    {

		public MarginWidthInherit(RenderingContext rc) : base(rc)
		{
		}

		public MarginWidthInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc, refers)
		{
		}

		override public Len getPercentageOf(ObjectWithAttributes container)
		{
			return getPercentageContentWidthOfContainingBlock(container);
		}
	}
}
