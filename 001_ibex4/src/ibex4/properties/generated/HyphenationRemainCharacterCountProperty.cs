using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the minimum number of characters in a hyphenated word before the hyphenation character.
	/// </summary>
	internal class HyphenationRemainCharacterCountProperty : IntegerInherit
	{
		public static string getPropertyName()
		{
			return "hyphenation-remain-character-count";
		}

		public override short getId()
		{
			return 79;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "2");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "2";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public HyphenationRemainCharacterCountProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
