using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the padding on the bottom side of an area.
	/// </summary>
	internal class PaddingBottomProperty : compound.LengthPercentageConditionalProperty
	{
		public static string getPropertyName()
		{
			return "padding-bottom";
		}

		public override short getId()
		{
			return 61;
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

		public PaddingBottomProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
