using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The name of the region to which the content of a flow is assigned.
	/// </summary>
	internal class FlowNameProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "flow-name";
		}

		public override short getId()
		{
			return 178;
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

		public FlowNameProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
