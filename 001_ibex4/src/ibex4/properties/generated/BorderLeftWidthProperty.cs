using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the left border of an area; thin, medium and thick are 1pt, 2pt and 3pt.
	/// </summary>
	internal class BorderLeftWidthProperty : compound.BorderWidthLengthConditionalProperty
	{
		public static string getPropertyName()
		{
			return "border-left-width";
		}

		public override short getId()
		{
			return 52;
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

		public BorderLeftWidthProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
