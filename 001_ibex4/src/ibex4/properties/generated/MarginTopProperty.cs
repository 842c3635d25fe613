using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the margin on the top side of a block-area.
	/// </summary>
	internal class MarginTopProperty : MarginWidthInherit
	{
		public static string getPropertyName()
		{
			return "margin-top";
		}

		public override short getId()
		{
			return 81;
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

		public MarginTopProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
