using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The name of a region, to which flows are assigned by flow-name. An empty name means the region's reserved xsl-region-* name.
	/// </summary>
	internal class RegionNameProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "region-name";
		}

		public override short getId()
		{
			return 190;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public RegionNameProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
