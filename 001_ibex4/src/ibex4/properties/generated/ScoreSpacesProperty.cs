/*
 * Declares score-spaces as a true/false enumerated property that starts at true.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the text-decoration is applied to spaces.
	/// </summary>
	internal class ScoreSpacesProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "score-spaces";
		}

		public override short getId()
		{
			return 221;
		}

		/// <summary>
		/// Unlike the table flags and starts-row, this flag starts at true. initialise and
		/// getDefault give the same literal, so they have to be changed together.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "true");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "true";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public ScoreSpacesProperty(RenderingContext rc) : base(rc, "true", "false")
		{
		}
	}
}
