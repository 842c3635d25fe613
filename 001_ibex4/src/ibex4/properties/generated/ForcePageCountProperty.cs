/*
 * Declares the force-page-count property, whose value is one of a fixed list of keywords and
 * starts as auto.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Imposes a constraint on the number of pages in a page-sequence.
	/// </summary>
	internal class ForcePageCountProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "force-page-count";
		}

		public override short getId()
		{
			return 179;
		}

		/// <summary>
		/// Sets auto through setSpecified, the same call a value from the document takes, so it
		/// must match what getDefault returns.
		/// </summary>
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

		public ForcePageCountProperty(RenderingContext rc) : base(rc, "auto", "even", "odd", "end-on-even", "end-on-odd", "no-force")
		{
		}
	}
}
