using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  border left width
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
