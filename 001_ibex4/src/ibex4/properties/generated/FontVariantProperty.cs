/*
 * Defines font-variant as an enumerated property that accepts "normal", "small-caps", "inherit" or
 * an expression, and is initialised to "normal".
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Selects a normal or a small-caps face.
	/// </summary>
	internal class FontVariantProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "font-variant";
		}

		public override short getId()
		{
			return 71;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "normal");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "normal";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary>
		/// Any other value, for example "all-caps", is reported through the logger and ignored.
		/// </summary>
		public FontVariantProperty(RenderingContext rc) : base(rc, "normal", "small-caps")
		{
		}
	}
}
