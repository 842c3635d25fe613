using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the padding on the right side of an area.
	/// </summary>
	internal class PaddingRightProperty : compound.LengthPercentageConditionalProperty
	{
		public static string getPropertyName()
		{
			return "padding-right";
		}

		public override short getId()
		{
			return 63;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0pt");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0pt";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public PaddingRightProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
