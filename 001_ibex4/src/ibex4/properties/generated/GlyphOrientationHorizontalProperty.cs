/*
 * Declares glyph-orientation-horizontal as a keyword property. Angles are whole keywords, so
 * negative forms such as -90deg are listed separately from their positive turns.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the orientation of glyphs when the inline-progression-direction is horizontal.
	/// </summary>
	internal class GlyphOrientationHorizontalProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "glyph-orientation-horizontal";
		}

		public override short getId()
		{
			return 210;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0deg");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0deg";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary>
		/// The default 0deg set by initialise and returned by getDefault must stay in this list.
		/// Unlike the vertical form, auto is not one of the keywords here.
		/// </summary>
		public GlyphOrientationHorizontalProperty(RenderingContext rc) : base(rc, "0deg", "90deg", "180deg", "270deg", "-90deg", "-180deg", "-270deg")
		{
		}
	}
}
