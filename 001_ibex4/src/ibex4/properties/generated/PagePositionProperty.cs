using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Formatting is restricted to pages at this position in the page-sequence when this page master is selected.
	/// </summary>
	internal class PagePositionProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "page-position";
		}

		public override short getId()
		{
			return 187;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "any");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "any";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public PagePositionProperty(RenderingContext rc) : base(rc, "only", "first", "last", "rest", "any")
		{
		}
	}
}
