using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the colour of the bottom border of an area.
	/// </summary>
	internal class BorderBottomColorProperty : ColorInherit
	{
		public static string getPropertyName()
		{
			return "border-bottom-color";
		}

		public override short getId()
		{
			return 47;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderBottomColorProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
