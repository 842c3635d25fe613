using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  border bottom width
	/// </summary>
	internal class BorderBottomWidthProperty : compound.BorderWidthLengthConditionalProperty
	{
		public static string getPropertyName()
		{
			return "border-bottom-width";
		}

		public override short getId()
		{
			return 49;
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

		public BorderBottomWidthProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
