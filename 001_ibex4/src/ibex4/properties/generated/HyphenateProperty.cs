/*
 * Declares hyphenate as a two-keyword property, with the boolean choices given as the strings
 * false and true rather than as bool values.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether hyphenation is allowed during line-breaking.
	/// </summary>
	internal class HyphenateProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "hyphenate";
		}

		public override short getId()
		{
			return 76;
		}

		/// <summary>
		/// Starts as false through setSpecified, and getDefault returns the same string, so the two
		/// must be changed together.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "false");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "false";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public HyphenateProperty(RenderingContext rc) : base(rc, "false", "true")
		{
		}
	}
}
