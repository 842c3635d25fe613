using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  border top width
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
