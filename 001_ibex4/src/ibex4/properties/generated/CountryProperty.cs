using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The country of the text, an ISO 3166 code, used in hyphenation and line-breaking.
	/// </summary>
	internal class CountryProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "country";
		}

		public override short getId()
		{
			return 73;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "none");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "none";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public CountryProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
