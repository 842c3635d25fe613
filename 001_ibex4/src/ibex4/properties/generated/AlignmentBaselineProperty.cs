using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies which baseline of this element is aligned with the corresponding baseline of the parent.
	/// </summary>
	internal class AlignmentBaselineProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "alignment-baseline";
		}

		public override short getId()
		{
			return 93;
		}

		public override void initialise(RenderingContext rc)
		{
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

		public AlignmentBaselineProperty(RenderingContext rc) : base(rc, "auto", "baseline", "before-edge", "text-before-edge", "middle", "central", "after-edge", "text-after-edge", "ideographic", "alphabetic", "hanging", "mathematical")
		{
		}
	}
}
