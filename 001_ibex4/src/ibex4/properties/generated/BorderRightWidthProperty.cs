using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  border right width
	/// </summary>
	internal class BorderRightWidthProperty : compound.BorderWidthLengthConditionalProperty
	{
		public static string getPropertyName()
		{
			return "border-right-width";
		}

		public override short getId()
		{
			return 55;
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

		public BorderRightWidthProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
