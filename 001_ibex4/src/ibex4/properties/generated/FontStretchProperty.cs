/*
 * Defines font-stretch as an enumerated property. Its eleven keywords are normal, wider, narrower
 * and the condensed and expanded widths. They are passed to EnumProperty, which checks every value
 * given to setSpecified.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Selects a normal, condensed or extended face from a font family.
	/// </summary>
	internal class FontStretchProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "font-stretch";
		}

		public override short getId()
		{
			return 68;
		}

		public override void initialise(RenderingContext rc)
		{
			// Keep this literal equal to the one getDefault returns; "normal" passes the keyword
			// check.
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

		public FontStretchProperty(RenderingContext rc) : base(rc, "normal", "wider", "narrower", "ultra-condensed", "extra-condensed", "condensed", "semi-condensed", "semi-expanded", "expanded", "extra-expanded", "ultra-expanded")
		{
		}
	}
}
