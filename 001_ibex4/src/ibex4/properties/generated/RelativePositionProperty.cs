using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the area is offset relative to its normal position.
	/// </summary>
	internal class RelativePositionProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "relative-position";
		}

		public override short getId()
		{
			return 91;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "static");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "static";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public RelativePositionProperty(RenderingContext rc) : base(rc, "static", "relative")
		{
		}
	}
}
