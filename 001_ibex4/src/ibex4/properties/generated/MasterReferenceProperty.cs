using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The name of the page master or page sequence master to use.
	/// </summary>
	internal class MasterReferenceProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "master-reference";
		}

		public override short getId()
		{
			return 182;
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

		public MasterReferenceProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
