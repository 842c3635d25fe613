using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether scaling preserves the intrinsic aspect ratio of a graphic.
	/// </summary>
	internal class ScalingProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "scaling";
		}

		public override short getId()
		{
			return 102;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "uniform");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "uniform";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public ScalingProperty(RenderingContext rc) : base(rc, "uniform", "non-uniform")
		{
		}
	}
}
