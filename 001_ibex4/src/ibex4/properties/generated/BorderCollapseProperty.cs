using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the borders of the cells of a table are collapsed or kept separate.
	/// </summary>
	internal class BorderCollapseProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "border-collapse";
		}

		public override short getId()
		{
			return 193;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "collapse");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "collapse";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderCollapseProperty(RenderingContext rc) : base(rc, "collapse", "collapse-with-precedence", "separate")
		{
		}
	}
}
