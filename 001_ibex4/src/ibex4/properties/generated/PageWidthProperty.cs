using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of a page; auto takes the page width of the settings.
	/// </summary>
	internal class PageWidthProperty : HandCodedPageWidthProperty
	{
		public static string getPropertyName()
		{
			return "page-width";
		}

		public override short getId()
		{
			return 188;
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

		public PageWidthProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
