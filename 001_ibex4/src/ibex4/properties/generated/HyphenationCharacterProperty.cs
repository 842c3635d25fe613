using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The character shown at the end of a line broken by hyphenation.
	/// </summary>
	internal class HyphenationCharacterProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "hyphenation-character";
		}

		public override short getId()
		{
			return 77;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "\u2010");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "\u2010";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public HyphenationCharacterProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
