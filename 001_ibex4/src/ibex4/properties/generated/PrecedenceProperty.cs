using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies which region (before/after or start/end) takes precedence in the corners of the page.
	/// </summary>
	internal class PrecedenceProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "precedence";
		}

		public override short getId()
		{
			return 189;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "false");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "false";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public PrecedenceProperty(RenderingContext rc) : base(rc, "true", "false")
		{
		}
	}
}
