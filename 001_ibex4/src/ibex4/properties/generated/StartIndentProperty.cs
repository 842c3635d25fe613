using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the distance from the start-edge of the content-rectangle of the containing reference-area to the start-edge of the content-rectangle of this area.
	/// </summary>
	internal class StartIndentProperty : LengthPercentageInherit
	{
		public static string getPropertyName()
		{
			return "start-indent";
		}

		public override short getId()
		{
			return 87;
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

		public StartIndentProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
