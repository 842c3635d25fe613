using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the page numbers of an index are links to the pages.
	/// </summary>
	internal class PageNumberTreatmentProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "page-number-treatment";
		}

		public override short getId()
		{
			return 228;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "no-link");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "no-link";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public PageNumberTreatmentProperty(RenderingContext rc) : base(rc, "link", "no-link")
		{
		}
	}
}
