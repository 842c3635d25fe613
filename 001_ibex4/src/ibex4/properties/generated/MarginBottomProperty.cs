using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the margin on the bottom side of a block-area.
	/// </summary>
	internal class MarginBottomProperty : MarginWidthInherit
	{
		public static string getPropertyName()
		{
			return "margin-bottom";
		}

		public override short getId()
		{
			return 82;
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

		public MarginBottomProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
