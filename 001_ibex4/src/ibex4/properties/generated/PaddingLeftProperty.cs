using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the padding on the left side of an area.
	/// </summary>
	internal class PaddingLeftProperty : compound.LengthPercentageConditionalProperty
	{
		public static string getPropertyName()
		{
			return "padding-left";
		}

		public override short getId()
		{
			return 62;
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

		public PaddingLeftProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
