using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the height of a page; auto takes the page height of the settings.
	/// </summary>
	internal class PageHeightProperty : HandCodedPageHeightProperty
	{
		public static string getPropertyName()
		{
			return "page-height";
		}

		public override short getId()
		{
			return 186;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "auto");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public PageHeightProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
