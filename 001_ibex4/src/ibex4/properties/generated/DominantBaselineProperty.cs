/*
 * Defines dominant-baseline as an enumerated property. The constructor hands EnumProperty twelve
 * allowed keywords. setSpecified there trims the input and accepts only those keywords, "inherit"
 * or an expression containing "(", and logs a warning for anything else.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the scaled-baseline-table used to align the children of this element.
	/// </summary>
	internal class DominantBaselineProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "dominant-baseline";
		}

		public override short getId()
		{
			return 96;
		}

		public override void initialise(RenderingContext rc)
		{
			// This value goes through the keyword check; "auto" is in the list, so it is accepted.
			setSpecified(rc, "auto");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public DominantBaselineProperty(RenderingContext rc) : base(rc, "auto", "use-script", "no-change", "reset-size", "ideographic", "alphabetic", "hanging", "mathematical", "central", "middle", "text-after-edge", "text-before-edge")
		{
		}
	}
}
