using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the top border of an area; thin, medium and thick are 1pt, 2pt and 3pt.
	/// </summary>
	internal class BorderTopWidthProperty : compound.BorderWidthLengthConditionalProperty
	{
		public static string getPropertyName()
		{
			return "border-top-width";
		}

		public override short getId()
		{
			return 46;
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

		public BorderTopWidthProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
