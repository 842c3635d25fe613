/*
 * Declares space-maximum as a length-or-percentage property that starts at 0pt.
 */
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The maximum component of a space.
	/// </summary>
	internal class SpaceMaximumProperty : LengthPercentage
	{
		public static string getPropertyName()
		{
			return "space-maximum";
		}

		public override short getId()
		{
			return 255;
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
		/// Built with rc alone: no ePercentRefersTo is handed to LengthPercentage, whereas
		/// start-indent and text-depth name what their percentages refer to.
		/// </summary>
		public SpaceMaximumProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
