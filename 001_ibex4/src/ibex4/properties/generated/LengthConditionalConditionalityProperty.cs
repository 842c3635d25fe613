using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The conditionality component of a length-conditional: whether the length is discarded or retained at a break.
	/// </summary>
	internal class LengthConditionalConditionalityProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "length-conditional-conditionality";
		}

		public override short getId()
		{
			return 259;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "discard");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "discard";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public LengthConditionalConditionalityProperty(RenderingContext rc) : base(rc, "discard", "retain")
		{
		}
	}
}
