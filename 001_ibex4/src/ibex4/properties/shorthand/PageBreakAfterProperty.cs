/*
 * Maps page-break-after onto the break-after and keep-with-next properties, using the value table
 * in PageBreakExpanderProperty.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class PageBreakAfterProperty : PageBreakExpanderProperty
	{
		public PageBreakAfterProperty() : base(IIDs.BREAK_AFTER, IIDs.KEEP_WITH_NEXT, 
			PrecisionLevels.PAGE_BREAK_AFTER)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "page-break-after";
		}
    }
}
