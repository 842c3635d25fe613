using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the colour of the right border of an area.
	/// </summary>
	internal class BorderRightColorProperty : ColorInherit
	{
		public static string getPropertyName()
		{
			return "border-right-color";
		}

		public override short getId()
		{
			return 53;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderRightColorProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
