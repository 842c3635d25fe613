/*
 * Maps page-break-inside onto the pagination-overflow property: "auto" stays "auto" and "avoid"
 * becomes "always". Any other value logs a warning.
 */
using ibex4.constants;
using ibex4.ids;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    internal class PageBreakInsideProperty : PageBreakExpanderProperty
	{
		/// <summary>
		/// The break and keep ids are passed as 0 because the overridden createRealProperties below
		/// never reads them.
		/// </summary>
		public PageBreakInsideProperty() : base(0, 0, PrecisionLevels.PAGE_BREAK_INSIDE)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "page-break-inside";
		}

		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			if ("auto".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.PAGINATION_OVERFLOW, "auto",
						PrecisionLevels.PAGE_BREAK_INSIDE);
			}
			else if ("avoid".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.PAGINATION_OVERFLOW, "always",
						PrecisionLevels.PAGE_BREAK_INSIDE);
			}
			else
			{
				Logger.getLogger().warning(" attribute set to '" + s + "' which is not valid ");
			}
		}
    }
}
