using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether borders and backgrounds are rendered around cells that have no content.
	/// </summary>
	internal class EmptyCellsProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "empty-cells";
		}

		public override short getId()
		{
			return 200;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "show");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "show";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public EmptyCellsProperty(RenderingContext rc) : base(rc, "show", "hide")
		{
		}
	}
}
