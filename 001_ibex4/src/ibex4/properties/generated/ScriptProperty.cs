using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The script of the text, an ISO 15924 code, used in line-breaking.
	/// </summary>
	internal class ScriptProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "script";
		}

		public override short getId()
		{
			return 75;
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

		public ScriptProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
