/*
 * Property for inline-progression-dimension with id 101. Its base treats percentages as relative
 * to width, and it starts out specified as "auto", which is also its default.
 */
using ibex4.logging;
using ibex4.constants;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.properties.compound;
using ibex4.renderer;

namespace ibex4.properties.generated {
//The 'inline-progression-dimension.range' property specifies areas with a range.
internal class InlineProgressionDimensionProperty : LengthPercentageRangeAutoInherit {

	public static string getPropertyName() {
		return "inline-progression-dimension";
	}
	public override short getId() {
		return 101;
	}
	/// <summary>
	/// Sets "auto" through setSpecified, matching getDefault, so a property that was never set
	/// still has a value.
	/// </summary>
	public override void initialise(RenderingContext rc) {
		setSpecified(rc, "auto");
	}
	public static string getDefault(RenderingContext rc) {
		return "auto";
	}
	public override string getName() {
		return getPropertyName();
	}
	public InlineProgressionDimensionProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width) {
	}
}
}
