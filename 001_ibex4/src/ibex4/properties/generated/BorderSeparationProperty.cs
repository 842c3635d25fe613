using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the distance between the borders of adjacent cells in the separated borders model: one length for both directions, or .block-progression-direction and .inline-progression-direction.
	/// </summary>
	internal class BorderSeparationProperty : compound.BorderSeparationCompoundProperty
	{
		public static string getPropertyName()
		{
			return "border-separation";
		}

		public override short getId()
		{
			return 195;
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

		public BorderSeparationProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
