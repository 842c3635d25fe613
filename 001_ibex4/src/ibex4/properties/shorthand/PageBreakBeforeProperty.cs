/*
 * Maps page-break-before onto the break-before and keep-with-previous properties, using the value
 * table in PageBreakExpanderProperty.
 */
using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{
    internal class PageBreakBeforeProperty : PageBreakExpanderProperty
	{
		public PageBreakBeforeProperty() : base(IIDs.BREAK_BEFORE,
			IIDs.KEEP_WITH_PREVIOUS, PrecisionLevels.PAGE_BREAK_BEFORE)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "page-break-before";
		}
    }
}
