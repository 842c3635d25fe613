using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  border bottom color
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
