using ibex4.constants;
using ibex4.ids;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{

    /// <summary>  This class implements the border-break shorthand, which sets the
	/// break behaviour of the border on all four edges.
	/// </summary>
    internal class BorderBreakProperty : ShortHandPropertyExpander
	{
		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-break";
		}

		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string value)
		{
			// One value goes to all four relative edges. Each edge is set only if it has no value
			// yet, or one made at a lower precision level.
			setAttributeIfNotAlreadySet(rc, container, IIDs.BORDER_AFTER_BREAK, value, PrecisionLevels.BORDER);
			setAttributeIfNotAlreadySet(rc, container, IIDs.BORDER_END_BREAK, value, PrecisionLevels.BORDER);
			setAttributeIfNotAlreadySet(rc, container, IIDs.BORDER_BEFORE_BREAK, value, PrecisionLevels.BORDER);
			setAttributeIfNotAlreadySet(rc, container, IIDs.BORDER_START_BREAK, value, PrecisionLevels.BORDER);
		}

    }
}
