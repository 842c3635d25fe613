using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the width of the margin on the left side of a block-area.
	/// </summary>
	internal class MarginLeftProperty : MarginWidthInherit
	{
		public static string getPropertyName()
		{
			return "margin-left";
		}

		public override short getId()
		{
			return 83;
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

		public MarginLeftProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
