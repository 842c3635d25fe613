/*
 * Declares space-precedence on PrecedenceBaseProperty, starting at the integer text 0.
 */
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The precedence component of a space: force or an integer.
	/// </summary>
	internal class SpacePrecedenceProperty : PrecedenceBaseProperty
	{
		public static string getPropertyName()
		{
			return "space-precedence";
		}

		public override short getId()
		{
			return 258;
		}

		/// <summary>
		/// The default is given as the string 0, not a number. initialise routes it through
		/// setSpecified like any specified value, and getDefault returns the same text.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public SpacePrecedenceProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
