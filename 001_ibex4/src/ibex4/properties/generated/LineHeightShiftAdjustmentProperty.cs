/*
 * Declares line-height-shift-adjustment as a property with exactly two keywords, consider-shifts
 * and disregard-shifts.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the line-height is adjusted for content that has a baseline-shift.
	/// </summary>
	internal class LineHeightShiftAdjustmentProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "line-height-shift-adjustment";
		}

		public override short getId()
		{
			return 107;
		}

		/// <summary>
		/// Initialises to consider-shifts through the same setSpecified call a document value
		/// takes, so the default must be one of the constructor's keywords and match getDefault.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "consider-shifts");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "consider-shifts";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public LineHeightShiftAdjustmentProperty(RenderingContext rc) : base(rc, "consider-shifts", "disregard-shifts")
		{
		}
	}
}
