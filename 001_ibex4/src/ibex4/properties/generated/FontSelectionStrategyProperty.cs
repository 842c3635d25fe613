/*
 * Defines font-selection-strategy as an enumerated property with the keywords "auto" and
 * "character-by-character". It is initialised to "auto" through EnumProperty's checked
 * setSpecified.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the strategy used to select a font for each character.
	/// </summary>
	internal class FontSelectionStrategyProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "font-selection-strategy";
		}

		public override short getId()
		{
			return 65;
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

		/// <summary>
		/// After trimming, input is compared exactly with these keywords, so a value that differs
		/// only in case, such as "Auto", is rejected.
		/// </summary>
		public FontSelectionStrategyProperty(RenderingContext rc) : base(rc, "auto", "character-by-character")
		{
		}
	}
}
