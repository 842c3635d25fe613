using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the distance between the end of the list-item-label and the start of the list-item-body.
	/// </summary>
	internal class ProvisionalLabelSeparationProperty : LengthPercentageInherit
	{
		public static string getPropertyName()
		{
			return "provisional-label-separation";
		}

		public override short getId()
		{
			return 218;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "6.0pt");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "6.0pt";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public ProvisionalLabelSeparationProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
