using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  border start width
	/// </summary>
	internal class BorderStartWidthProperty : compound.BorderWidthLengthConditionalProperty
	{
		public static string getPropertyName()
		{
			return "border-start-width";
		}

		public override short getId()
		{
			return 40;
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

		public BorderStartWidthProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
