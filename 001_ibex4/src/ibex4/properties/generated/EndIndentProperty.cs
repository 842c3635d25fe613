using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the distance from the end-edge of the content-rectangle of the containing reference-area to the end-edge of the content-rectangle of this area.
	/// </summary>
	internal class EndIndentProperty : LengthPercentageInherit
	{
		public static string getPropertyName()
		{
			return "end-indent";
		}

		public override short getId()
		{
			return 88;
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

		public EndIndentProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
