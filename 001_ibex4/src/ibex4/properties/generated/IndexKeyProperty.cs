using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The index key of the areas of this object, collected for the index.
	/// </summary>
	internal class IndexKeyProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "index-key";
		}

		public override short getId()
		{
			return 226;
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

		public IndexKeyProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
