using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the distance between the start-indent of the list-item-label and the start-indent of the list-item-body.
	/// </summary>
	internal class ProvisionalDistanceBetweenStartsProperty : LengthPercentageInherit
	{
		public static string getPropertyName()
		{
			return "provisional-distance-between-starts";
		}

		public override short getId()
		{
			return 219;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "24.0pt");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "24.0pt";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public ProvisionalDistanceBetweenStartsProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
