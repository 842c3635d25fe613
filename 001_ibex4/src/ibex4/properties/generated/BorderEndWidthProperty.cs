using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the end border of an area; thin, medium and thick are 1pt, 2pt and 3pt.
	/// </summary>
	internal class BorderEndWidthProperty : compound.BorderWidthLengthConditionalProperty
	{
		public static string getPropertyName()
		{
			return "border-end-width";
		}

		public override short getId()
		{
			return 43;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "medium");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "medium";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderEndWidthProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
