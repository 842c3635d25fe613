using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the minimum number of characters in a hyphenated word after the hyphenation character.
	/// </summary>
	internal class HyphenationPushCharacterCountProperty : IntegerInherit
	{
		public static string getPropertyName()
		{
			return "hyphenation-push-character-count";
		}

		public override short getId()
		{
			return 78;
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

		public HyphenationPushCharacterCountProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
