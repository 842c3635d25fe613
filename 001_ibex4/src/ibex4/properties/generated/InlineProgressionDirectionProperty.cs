/*
 * Declares inline-progression-direction as a string property. Unlike the enum properties, it
 * passes no keyword list to its base.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The inline-progression-direction that the writing-mode gives, used to place change bars.
	/// </summary>
	internal class InlineProgressionDirectionProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "inline-progression-direction";
		}

		public override short getId()
		{
			return 260;
		}

		/// <summary>
		/// Starts as lr-tb through setSpecified. getDefault returns the same string, so the two
		/// must be changed together.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "lr-tb");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "lr-tb";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public InlineProgressionDirectionProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
