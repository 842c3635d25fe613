using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The name of a page master, referred to by master-reference.
	/// </summary>
	internal class MasterNameProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "master-name";
		}

		public override short getId()
		{
			return 181;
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

		public MasterNameProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
