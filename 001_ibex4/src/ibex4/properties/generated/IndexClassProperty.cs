using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The class of an index entry, used to merge page numbers only within one class.
	/// </summary>
	internal class IndexClassProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "index-class";
		}

		public override short getId()
		{
			return 225;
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

		public IndexClassProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
