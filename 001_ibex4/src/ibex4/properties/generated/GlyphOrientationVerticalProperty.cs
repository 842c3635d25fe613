/*
 * Declares glyph-orientation-vertical as a keyword property whose allowed values add auto to the
 * same angle keywords the horizontal form uses.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the orientation of glyphs when the inline-progression-direction is vertical.
	/// </summary>
	internal class GlyphOrientationVerticalProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "glyph-orientation-vertical";
		}

		public override short getId()
		{
			return 211;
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
		/// auto comes first here and is also the value initialise sets, so the start value is
		/// always one of these keywords.
		/// </summary>
		public GlyphOrientationVerticalProperty(RenderingContext rc) : base(rc, "auto", "0deg", "90deg", "180deg", "270deg", "-90deg", "-180deg", "-270deg")
		{
		}
	}
}
