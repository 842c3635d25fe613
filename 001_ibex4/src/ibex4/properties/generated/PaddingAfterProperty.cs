using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the padding on the after side of an area.
	/// </summary>
	internal class PaddingAfterProperty : compound.LengthPercentageConditionalProperty
	{
		public static string getPropertyName()
		{
			return "padding-after";
		}

		public override short getId()
		{
			return 57;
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

		public PaddingAfterProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
