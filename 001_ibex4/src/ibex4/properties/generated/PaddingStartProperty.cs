using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the padding on the start side of an area.
	/// </summary>
	internal class PaddingStartProperty : compound.LengthPercentageConditionalProperty
	{
		public static string getPropertyName()
		{
			return "padding-start";
		}

		public override short getId()
		{
			return 58;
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

		public PaddingStartProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
