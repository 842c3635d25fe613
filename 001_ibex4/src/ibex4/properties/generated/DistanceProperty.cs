/*
 * Defines distance as a length-or-percentage property that starts at "0pt". The constructor passes
 * ePercentRefersTo.width to the base, so percentages are resolved against a width.
 */
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the distance between a region and the adjacent region.
	/// </summary>
	internal class DistanceProperty : LengthPercentageInherit
	{
		public static string getPropertyName()
		{
			return "distance";
		}

		public override short getId()
		{
			return 177;
		}

		public override void initialise(RenderingContext rc)
		{
			// This is the same literal that getDefault returns; change both together.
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

		public DistanceProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
