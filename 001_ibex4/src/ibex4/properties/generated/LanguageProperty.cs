using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The language of the text, an ISO 639 code, used in hyphenation and line-breaking.
	/// </summary>
	internal class LanguageProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "language";
		}

		public override short getId()
		{
			return 74;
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

		public LanguageProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
