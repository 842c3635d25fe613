using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies how the selected display medium is used to present the page(s).
	/// </summary>
	internal class MediaUsageProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "media-usage";
		}

		public override short getId()
		{
			return 184;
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

		public MediaUsageProperty(RenderingContext rc) : base(rc, "auto", "paginate", "bounded-in-one-dimension", "unbounded")
		{
		}
	}
}
