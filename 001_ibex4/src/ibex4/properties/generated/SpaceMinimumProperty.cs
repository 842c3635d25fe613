/*
 * Declares space-minimum as a length-or-percentage property whose initial and default value is
 * 0pt.
 */
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The minimum component of a space.
	/// </summary>
	internal class SpaceMinimumProperty : LengthPercentage
	{
		public static string getPropertyName()
		{
			return "space-minimum";
		}

		public override short getId()
		{
			return 254;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0pt");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0pt";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary>
		/// Like space-maximum, it passes no ePercentRefersTo to LengthPercentage. The two classes
		/// differ only in name, id and summary.
		/// </summary>
		public SpaceMinimumProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
